/*
 * Caches event description records in memory and keeps them in step with a database table and a
 * file-storage table. Each record is found either by a string key built from event id, flags and
 * source hash, or by its numeric description id. The constructor loads every database row into the
 * cache and copies rows the file table lacks into it. AddDescription reserves a free id and puts
 * the new entry in a pending list. SynchronizeDescriptions later writes the pending batch to the
 * database and the file table, then moves it into the committed cache. Lookups by key or by id see
 * pending entries as well as committed ones.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using DLib;
using DLib.Misc;
using ODBCModuleWrapper;
using DLib.Common;
using System.Collections;

namespace EvtMgrs
{
    /// <summary>
    /// One description record. Its template is held only until the record has been written to
    /// storage and is then cleared.
    /// </summary>
    public class DescriptionEntry
    {
        public int eventID;
        public int descriptionID;
        public int flags;
        public string sourceHash = "";
        public string description = "";
        public string template = "";

        /// <summary>
        /// False while an entry is only pending from AddDescription. Set true on database load and
        /// after a successful insert.
        /// </summary>
        public bool presentIntoDB = false;
        /// <summary>
        /// Built as hex eventID, then '-', then hex flags, then the source hash. Example: event
        /// 4625, flags 12 and hash "ab12" give "1211-Cab12".
        /// </summary>
        public string cacheKey;
    }

    /// <summary>
    /// This class handles the management of descriptions.
    /// Main goal:
    ///     - in-memory cache
    ///     - synchronize database with in-memory data
    ///     - store them into the file storage as well
    /// </summary>
    public class DescriptionsMgr
    {
        protected Hashtable lstDescriptions;//key: event_id + flags + ssource_hash | value: description
        protected Hashtable lstNewDescriptions;//key: event_id + flags + ssource_hash | value: description
        /// <summary>
        /// Holds committed and pending entries alike, because AddDescription adds here at once.
        /// Used to reserve ids and to answer GetDescription.
        /// </summary>
        protected Hashtable lstDescriptionsID;//key:descriptionID | value: description
        /// <summary>
        /// Opened during the constructor's load and reused by SynchronizeDescriptions, which
        /// reconnects if the connection has dropped. The finalizer disconnects it.
        /// </summary>
        protected DBAccessWr connection;
        /// <summary>
        /// Set true only when the database part of loading runs to the end.
        /// </summary>
        protected bool isInitialized =false;
        /// <summary>
        /// Running count of description characters, reported in log lines. It grows on load and on
        /// each add.
        /// </summary>
        protected int descriptionSize = 0;

        /// <summary>
        /// Loading happens here, so creating the manager waits on both storages. A load failure is
        /// logged and leaves an empty or partial cache; it does not throw.
        /// </summary>
        public DescriptionsMgr()
        {
            LANDETROLog.LogInfo("Initializing descriptions mgr");
            lstDescriptions = Hashtable.Synchronized(new Hashtable());
            lstNewDescriptions = Hashtable.Synchronized(new Hashtable());
            lstDescriptionsID = Hashtable.Synchronized(new Hashtable());

            LoadDescriptionsFromStorage();
        }

        /// <summary>
        /// Runs on the finalizer thread at a time the runtime chooses, and is the only place shown
        /// that closes the database connection.
        /// </summary>
        ~DescriptionsMgr()
        {
            if (connection != null && connection.IsConnected())
            {
                connection.Disconnect();
            }
        }

        /// <summary>
        /// Only builds a row and appends it to lstRows; the caller writes the whole list with one
        /// Insert. Returns false after logging when the table or entry is null or a conversion
        /// throws.
        /// </summary>
        protected bool SaveDescriptionToFileStorage(DTable dTable, List<DRow> lstRows, DescriptionEntry entry)
        {
            try
            {
                if (dTable == null || lstDescriptions == null || entry == null)
                {
                    throw new Exception("NULL param");
                }

                DRow row = dTable.NewRow();
                row.SetValue("event id", ByteConverter.ToByteArray(entry.eventID));
                row.SetValue("description id", ByteConverter.ToByteArray(entry.descriptionID));
                row.SetValue("flags", ByteConverter.ToByteArray(entry.flags));
                row.SetValue("source hash", ByteConverter.ToByteArray(entry.sourceHash));
                // Empty description and template columns are left unset rather than written as
                // empty values.
                if (entry.description.Length > 0)
                {
                    row.SetValue("description", ByteConverter.ToByteArray(entry.description));
                }
                if (entry.template.Length > 0)
                {
                    row.SetValue("template", ByteConverter.ToByteArray(entry.template));
                }
                lstRows.Add(row);
                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error saving new description to row file list {0}, {1}",
                                ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
            return false;
        }

        //loads all the descriptions in memory for this machine.
        protected void LoadDescriptionsFromStorage()
        {
            DBase descDBase = null;
            DTable descTable = null;
            long tableSize = 0;
            // Used as a set of description ids already in the file table. Only the keys matter;
            // every value is null.
            Hashtable existingIDs = new Hashtable();
            List<DRow> lstModDescs = new List<DRow>();

            lstDescriptions.Clear();
            lstNewDescriptions.Clear();

            //load existing iDs from the file storage
            //to prevent re-issuing one if it already exists
            //register the descriptions in the memory and also validate them against the
            //database table
            try
            {
                // If the file table cannot be opened, loading continues with descTable null, and
                // no rows are copied to file storage below.
                descDBase = DBaseMgr.GetMainDBase();
                descTable = descDBase.GetTable("DESCRIPTIONS");
                tableSize = descTable.RowCount;
                if (tableSize > 0)
                {
                    // Reads rows 0 through tableSize-1 in one call, then collects their ids. A
                    // duplicate id is recorded once.
                    List<DRow> allRows = descTable.GetRows(0, tableSize - 1);
                    int descID = 0;
                    for (long i = 0; i < tableSize; i++)
                    {
                        descID = ByteConverter.ToInt32(allRows[(int) i].GetValue("description id"));
                        if (existingIDs.ContainsKey(descID) == false)
                        {
                            existingIDs.Add(descID, null);
                        }
                    }
                    LANDETROLog.LogInfo("Added {0} ids from file storage", existingIDs.Count);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error loading descriptions from files {0}, {1}",
                                ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }

            try
            {
                connection = new DBAccessWr();
                if (connection.Connect() == false)
                    throw new Exception("Cannot connect to the main database");

                // A read-only record set. SynchronizeDescriptions opens an updatable one for its
                // inserts.
                ODBCRecordSetWr recordSet = connection.CreateReadOnlyRecordSet("SELECT * FROM DESCRIPTIONS");

                if (recordSet == null)
                    throw new Exception("Cannot create the recordset for descriptions");

                int count = recordSet.GetRecordCount();

                //io. caused by the fact that the ref fo odbc rec set is freedd from memory. this bug has been fixed for a while but leaving in just in case
                if (count == 0)
                {
                    LANDETROLog.LogWarning("NO description found in the database - possible new database. Repeating query to make sure");
                    recordSet = connection.CreateReadOnlyRecordSet("SELECT * FROM DESCRIPTIONS");
                    count = recordSet.GetRecordCount();
                }


                LANDETROLog.LogInfo("Preparing to fetch {0} descriptions from DB..", count);
                ODBCRowSetWr rowSet = recordSet.CreateRowSet();                    
                // Fetches rows 0 to count-1 into rowSet and retries once. A second failure ends
                // the database part through the catch below, leaving the cache empty and
                // isInitialized false.
                if (recordSet.Fetch(rowSet, 0, count) == false)
                {
                    LANDETROLog.LogWarning(
                        "Cannot fetch the rows for descriptions. Repeating operation");
                    if (recordSet.Fetch(rowSet, 0, count) == false)
                        throw new Exception(
                            "Cannot fetch the rows for descriptions after 2 attempts. Aborting loading descriptions from the database");
                }
            
                ODBCRowWr row = null;
                DescriptionEntry descriptionEntry;
                for (int i = 0; i < count; i++)
                {
                    row = rowSet.GetRowAt(i);
                    descriptionEntry = new DescriptionEntry();
                    descriptionEntry.presentIntoDB = true;
                    descriptionEntry.eventID = row.GetIntField("event_id");
                    descriptionEntry.descriptionID = row.GetIntField("description_id");
                    descriptionEntry.flags = row.GetIntField("flags");
                    descriptionEntry.sourceHash = row.GetStringField("source_hash");
                    descriptionEntry.description = row.GetStringField("description");
                    descriptionSize += descriptionEntry.description.Length;
                    descriptionEntry.cacheKey = string.Format("{0:X}-{1:X}{2}", descriptionEntry.eventID,
                                                              descriptionEntry.flags, descriptionEntry.sourceHash);
                    //save the description into the file table if not already present. some events have templates
                    //those are the ones in the main table
                    if (existingIDs.ContainsKey(descriptionEntry.descriptionID) == false)
                    {
                        // The template is read only for rows missing from file storage. It is
                        // written there and then cleared, so the cached entry does not keep it.
                        descriptionEntry.template = row.GetStringField("template");
                        // With no file table, the id is not recorded and no row is queued.
                        if (descTable != null)
                        {
                            SaveDescriptionToFileStorage(descTable, lstModDescs, descriptionEntry);
                            existingIDs.Add(descriptionEntry.descriptionID, null);
                        }
                        descriptionEntry.template = "";
                    }

                    // On a repeated cache key the first entry stays and the repeat is logged, but
                    // the id map below still receives the repeat. A repeated description id makes
                    // Hashtable.Add throw, which ends the loop in the catch below before the
                    // queued file rows are saved.
                    if (lstDescriptions.ContainsKey(descriptionEntry.cacheKey))
                    {
                        LANDETROLog.LogError("Cache key already loaded: {0}, existing desc.id: {1}", descriptionEntry.cacheKey,
                                        ((DescriptionEntry)lstDescriptions[descriptionEntry.cacheKey]).descriptionID);
                    }
                    else
                        lstDescriptions.Add(descriptionEntry.cacheKey, descriptionEntry);
                    lstDescriptionsID.Add(descriptionEntry.descriptionID, descriptionEntry);
                }
                
                // File rows queued in the loop are written in one batch, and only after every
                // database row has been read.
                if (lstModDescs.Count > 0)
                {
                    descTable.Insert(lstModDescs);
                    LANDETROLog.LogInfo("Saved {0} descriptions into file storage", lstModDescs.Count);
                }

                LANDETROLog.LogInfo("Cached {0} description info, total desc len {1}",
                               lstDescriptions.Count, descriptionSize);

                lstModDescs.Clear();
                rowSet.Cleanup();
                isInitialized = true;

                GC.KeepAlive(recordSet);//this is for the recordSet ref to not be freed from memory. 
                //Freeing it causes crash on rows.cleanup sometime. (not neccessarelly with drec.odbc dispose, that is just to make sure referces are freed)
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: error getting the descriptions from the database {0}, {1}",
                                ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
        }
        
        /// <summary>
        /// Returns true when nothing is pending or the batch was stored. Returns false when the
        /// database cannot be reached or the insert fails; in that case every pending entry stays
        /// queued for the next call.
        /// </summary>
        public bool SynchronizeDescriptions()
        {
            DBase descDBase = null;
            DTable descTable = null;
            ODBCRecordSetWr recordSet = null;
            ODBCRowSetWr rowSet = null;
            ODBCRowWr row = null;
            List<DRow> lstModDescs = new List<DRow>();
            if (lstNewDescriptions.Count == 0)
            {
                LANDETROLog.LogInfo("Synchronized 0 descriptions, total desc len so far {0}", descriptionSize);
                return true;
            }
            try
            {

                //try to add the descripotions to file storage as well - this was done to prevent crash reported in INC002-5038
                //but not vitally necesary; if there is someting bad in the database then fetch() will break however this does not
                //at all.
                try
                {
                    // A file-table failure is only logged. descTable then stays null,
                    // SaveDescriptionToFileStorage returns false for each entry, and only the
                    // database is updated.
                    descDBase = DBaseMgr.GetMainDBase();
                    descTable = descDBase.GetTable("DESCRIPTIONS");
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("ERROR: unexpected error connection to descriptions table from files {0}, {1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                }

                try
                {
                    // Reconnects a dropped connection before opening an updatable record set over
                    // the table.
                    if (connection != null && !connection.IsConnected())
                    {
                        if (connection.Connect() == false)
                            throw new Exception("Cannot connect to the main database");
                    }

                    recordSet = connection.CreateRecordSet("SELECT * FROM DESCRIPTIONS");
                    if (recordSet == null)
                        throw new Exception("Cannot create the recordset for descriptions");

                    rowSet = recordSet.CreateRowSet();
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("ERROR: unexpected error connecting to DESCRIPTIONS table in DB {0}, {1}",
                                    ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                    return false;
                }

                // New descriptions are moved to lstDescriptions and the pending list is cleared
                // only after the database insert succeeds; if it fails they stay pending.
                lock (lstNewDescriptions)
                {
                    // The pending-list lock is held for the whole batch. AddDescription takes the
                    // same lock, so no entry can slip in between the insert and the Clear below
                    // and be lost.
                    DescriptionEntry entry;
                    foreach (DescriptionEntry descEntry in lstNewDescriptions.Values)
                    {
                        entry = descEntry;
                        // File rows are only queued here and are written after the database insert
                        // succeeds. A failed insert therefore leaves file storage untouched, and
                        // the next call queues the same rows again.
                        SaveDescriptionToFileStorage(descTable, lstModDescs, entry);

                        row = rowSet.AddRow();
                        row.SetIntField(entry.eventID, "event_id");
                        row.SetIntField(entry.descriptionID, "description_id");
                        row.SetIntField(entry.flags, "flags");
                        row.SetStringField(entry.sourceHash, "source_hash");
                        if (entry.description.Length > 0)
                        {
                            row.SetStringField(entry.description, "description");
                        }
                        if (entry.template.Length > 0)
                        {
                            row.SetStringField(entry.template, "template");
                        }
                    }

                    // A false result from Insert is logged, the entries stay pending and the
                    // method returns false.
                    if (!recordSet.Insert(rowSet))
                    {
                        LANDETROLog.LogError("ERROR: cannot insert {0} new descriptions into DB", rowSet.RowCount());
                        // Keeps recordSet reachable until the row set is finished with, as on the
                        // success path.
                        GC.KeepAlive(recordSet);
                        return false;
                    }

                    // This second pass runs only after a successful insert. It marks each entry as
                    // stored and moves it into the committed cache, where a key already present
                    // keeps the older entry. The id map needs no update, because AddDescription
                    // already filled it.
                    foreach (DescriptionEntry descEntry in lstNewDescriptions.Values)
                    {
                        entry = descEntry;
                        entry.presentIntoDB = true;
                        entry.template = "";//clear template for later SaveDescriptionToFileStorage op

                        lock (lstDescriptions)
                        {
                            if (lstDescriptions.ContainsKey(entry.cacheKey))
                            {
                                LANDETROLog.LogWarning("Entry already present in cache {0}, {1}, {2}",
                                                  entry.descriptionID, entry.eventID, entry.sourceHash);
                            }
                            else
                                lstDescriptions.Add(entry.cacheKey, entry);
                        }
                    }
                    lstNewDescriptions.Clear();
                }

                LANDETROLog.LogInfo("Saved {0} new descriptions into DB, current cache count {1}, total desc len {2}",
                               rowSet.RowCount(), lstDescriptions.Count, descriptionSize);
                GC.KeepAlive(recordSet);//this is for the recordSet ref to not be freed from memory. 

                //save descriptions in file storage as well
                if (lstModDescs.Count > 0)
                {
                    // Runs after the lock is released. An exception here is caught below and makes
                    // the method return false, although the database already holds the rows and
                    // the pending list is empty.
                    descTable.Insert(lstModDescs);
                    LANDETROLog.LogInfo("Saved {0} new descriptions into file storage", lstModDescs.Count);
                }

                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: unexpected error synchronizing descriptions {0}, {1}",
                                ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
            }
            return false;
        }

        /// <summary>
        /// Returns true if the descriptionID already exists, false otherwise.
        /// </summary>
        public bool DoesDescriptionExist(int eventID, int categoryID, string sourceHash,out int description_id)
        {
            // Builds the same key as cacheKey, with categoryID in the flags position. It checks
            // committed entries first and pending ones second, and description_id stays 0 when
            // neither holds the key.
            description_id = 0;
            try
            {
                string key = string.Format("{0:X}-{1:X}{2}", eventID, categoryID, sourceHash);
                if (lstDescriptions.ContainsKey(key))
                {
                    description_id = ((DescriptionEntry) lstDescriptions[key]).descriptionID;
                    return true;
                }

                if (lstNewDescriptions.ContainsKey(key))
                {
                    description_id = ((DescriptionEntry)lstNewDescriptions[key]).descriptionID;
                    return true;
                }

                LANDETROLog.LogInfo("Description dose not exist for: {0}, {1}, {2}",
                               eventID, categoryID, sourceHash);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(
                    "ERROR: unexpected error checking if description exist: {0}, {1}. Params :{2}, {3}, {4}",
                    ex.Message, ex.InnerException != null ? ex.InnerException.Message : "", eventID, categoryID,
                    sourceHash);
            }
            return false;
        }

        public bool GetDescription(int descriptionID, out string description)
        {
            description = "";
            DescriptionEntry entry = null;
            try
            {
                // The id map holds pending entries too, so a description added but not yet
                // synchronized is already returned. On a miss the description stays empty and the
                // method returns false.
                if (lstDescriptionsID.ContainsKey(descriptionID))
                {
                    entry = (DescriptionEntry) lstDescriptionsID[descriptionID];
                    description = entry.description;
                    return true;
                }

                LANDETROLog.LogWarning("Could not find description for desc id {0}", descriptionID);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("ERROR: error getting description for desc id {0},error: {1}",
                                descriptionID, ex.Message);
            }
            return false;            
        }

        /// <summary>
        /// Returns true if the descriptionID already exists, false otherwise.
        /// </summary>
        public bool DoesDescriptionExist(int descriptionID)
        {
            try
            {
                    // Also true for ids reserved by pending entries, which is what the probe loop
                    // in AddDescription depends on.
                    if (lstDescriptionsID.ContainsKey(descriptionID))
                    {
                        return true;
                    }

                LANDETROLog.LogInfo("Description does not exist for: {0}", descriptionID);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(
                    "ERROR: unexpected error checking if description exist: {0}, {1}. Param: {2}",
                    ex.Message, ex.InnerException != null ? ex.InnerException.Message : "", descriptionID);
            }
            return false;
        }

        /// <summary>
        /// This method tries to add descriptions into the cache. The descriptions are added to a separate list and
        /// later on (synchronize() function) added to database
        /// </summary>
        public bool AddDescription(ref int descriptionID, int eventID, int categoryID, string sourceHash, string description, string template)
        {
            try
            {
                // The entry gets the caller's starting id for now; the probe below moves it to the
                // first free id.
                DescriptionEntry descriptionEntry = new DescriptionEntry();
                descriptionEntry.descriptionID = descriptionID;
                descriptionEntry.eventID = eventID;
                descriptionEntry.flags = categoryID;
                descriptionEntry.sourceHash = sourceHash;
                descriptionEntry.description = description;
                descriptionEntry.template = template;
                descriptionEntry.presentIntoDB = false;
                descriptionEntry.cacheKey = string.Format("{0:X}-{1:X}{2}", descriptionEntry.eventID,
                                                          descriptionEntry.flags, descriptionEntry.sourceHash);
                // report  - 28 mai 2009
                //it seems there may be description id conflicts cross multiple drivers
                //this causes server side errors - not sure if this is due to (ipv4,ipv6 register queue) or due to
                //loadafter pooling restart
                lock (lstNewDescriptions)
                {
                    // Checks the pending list by cache key. A second add for the same pending key
                    // returns false and leaves the caller's id unchanged.
                    if (lstNewDescriptions.ContainsKey(descriptionEntry.cacheKey))
                    {
                        LANDETROLog.LogWarning(
                            "This description is already marked for adding to the storage: {0}, {1}, {2}, {3}, {4}, {5}",
                            descriptionID, eventID, categoryID, sourceHash, description, template);
                        return false;
                    }
                    // Probes upward for a free id. Example: starting at 100 with 100 and 101
                    // taken, the loop tests 100, 101 and 102, and the post-increment leaves
                    // descriptionID at 103.
                    while (DoesDescriptionExist(descriptionID++))
                    {
                        LANDETROLog.LogInfo("Conflict detected for desc id {0}", descriptionID - 1);
                    }
                    descriptionSize += description.Length;
                    // Undoes the last post-increment, so in the example both the entry and the
                    // caller's ref variable get 102. If 100 was free at the start, 100 is kept.
                    descriptionEntry.descriptionID = descriptionID = descriptionID - 1;
                    // end report

                    lstDescriptionsID.Add(descriptionEntry.descriptionID, descriptionEntry);
                    // The id is reserved in the id map before the entry joins the pending batch.
                    // Both steps run under the pending-list lock, so concurrent adds cannot pick
                    // the same id.
                    lstNewDescriptions.Add(descriptionEntry.cacheKey, descriptionEntry);
                }

                LANDETROLog.LogInfo(
                        "Added description: desc id: {0}, evid :{1}, flags: {2}, sha: {3}, desc: {4}, tem: {5}, total desc len {6}",
                        descriptionID, eventID, categoryID, sourceHash, description, template,
                        descriptionSize);

                return true;
            }
            catch (Exception ex)
            {
                // Returns false after logging. The caller's descriptionID may already have been
                // moved by the probe loop.
                LANDETROLog.LogError(
                    "ERROR: unexpected error adding description {0}, {1}. Params: {2}, {3}, {4}, {5}, {6}, {7}",
                    ex.Message, ex.InnerException != null ? ex.InnerException.Message : "", descriptionID,
                    eventID, categoryID, sourceHash, description, template);
            }
            return false;
        }
    }
}
