/*
 * Keeps an in-memory, two-level lookup of extended tag IDs: first by event ID, then by OS version,
 * then by the tag's position in load order. TagEntry and TagList are the XML-serializable form of
 * the data. ExtTagsMgr's constructor deserializes the list from extended_tags.xml in the
 * configured data folder and feeds each entry into per-event TagsPerEvent objects. GetTag walks
 * the same path: it finds the TagsPerEvent for the event ID, which finds the tag list for the OS
 * version and returns the entry at the index. Lookups that miss log a message and return null
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ODBCModuleWrapper;
using System.IO;
using System.Xml.Serialization;
using selmcrmi;

namespace EvtMgrs
{
    /// <summary>
    /// The fields are public because XmlSerializer reads and writes only public fields and
    /// properties. Only eventID, osVersion and tagID reach the cache; tagName is carried in the
    /// file but is not stored by AddEntryToCache.
    /// </summary>
    [Serializable()]
    public class TagEntry
    {
        public int eventID;
        public string tagID;
        public string osVersion;
        public string tagName;
    }

    [Serializable()]
    public class TagList
    {
        public List<TagEntry> entries;
        /// <summary>
        /// XmlSerializer needs this parameterless constructor, and it gives a freshly built list a
        /// non-null entries.
        /// </summary>
        public TagList()
        {
            entries = new List<TagEntry>();
        }

        public static TagList LoadTags(string _path)
        {
            // Stays null if opening or deserializing the file fails, so callers get null back and
            // the exception is only logged.
            TagList list = null;
            StreamReader reader = null;

            try
            {
                LANDETROLog.LogInfo("Loading tag entries from {0}", _path);
                reader = new StreamReader(_path);
                XmlSerializer serializer = new XmlSerializer(typeof(TagList));
                list = (TagList)serializer.Deserialize(reader);
                LANDETROLog.LogInfo("Loaded {0} tag entries from {1}", list.entries.Count, _path);
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }

            // The close sits outside the try, so the reader is closed after both success and
            // failure.
            if (reader != null) reader.Close();
            return list;
        }

        public bool SaveTags(string _destPath)
        {
            bool result = false;
            StreamWriter writer = null;

            try
            {
                // StreamWriter creates the file or overwrites an existing one at this path.
                writer = new StreamWriter(_destPath);
                XmlSerializer serializer = new XmlSerializer(typeof(TagList));
                serializer.Serialize(writer, this);
                LANDETROLog.LogInfo("Saved {0} entried to {1}", entries.Count, _destPath);
                result = true;
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }

            // Flush and close run even when serialization failed, so a partly written file can
            // remain while the method returns false.
            if (writer != null)
            {
                writer.Flush();
                writer.Close();
            }
            return result;
        }
    }
     
    public class TagsPerEvent
    {
        protected int eventID;
        /// <summary>
        /// Maps an OS version to a List&lt;string&gt; of tag IDs, kept in the order AddEntryToCache
        /// received them; the list position is the index GetTag expects.
        /// </summary>
        protected Hashtable lstTagsPerEvent;
        public TagsPerEvent(int eventid)
        {
            eventID = eventid;
            lstTagsPerEvent = Hashtable.Synchronized(new Hashtable());
        }

        public string GetTag(string osVersion, int index)
        {
            try
            {
                //look for the list associated with the corresponding os version
                if (!lstTagsPerEvent.ContainsKey(osVersion))
                {
                    LANDETROLog.LogError("Cannot find tags for os {0}", osVersion);
                    return null;
                }

                List<string> lstTags = (List<string>)lstTagsPerEvent[osVersion];
                // Example: with tag IDs "A" then "B" added for OS "X", index 1 returns "B", and
                // index 2 logs a warning and returns null. A negative index passes this check, the
                // list indexer throws, and the catch returns null.
                if (lstTags.Count <= index)
                {
                    LANDETROLog.LogWarning("Cannot find tags for {2}, index {0} on os {1}", index, osVersion, eventID);
                    return null;
                }

                return lstTags[index];
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error getting tag per event {0}, {1}, os {2}, index {3}/{4}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "", osVersion, index, eventID);
            }

            return null;
        }

        public void AddEntryToCache(TagEntry entry)
        {
            List<string> lstTags = null;

            try
            {
                // A null osVersion makes the Hashtable throw; the exception is caught and logged,
                // so that entry is dropped.
                if (!lstTagsPerEvent.ContainsKey(entry.osVersion))
                {
                    lstTags = new List<string>();
                    lstTagsPerEvent.Add(entry.osVersion, lstTags);
                    LANDETROLog.LogInfo("Added list for evid {0}, on os:{1}", entry.eventID, entry.osVersion);
                }
                else
                {
                    lstTags = (List<string>)lstTagsPerEvent[entry.osVersion];
                }

                // Duplicates are not filtered, so adding the same tag ID twice takes up two index
                // positions.
                lstTags.Add(entry.tagID);

            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error to add entry to cache for event id {2}, error: {0}, {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "", entry != null ? entry.eventID : -1);
            }
        }

    }
    
    /// <summary>
    /// This class handles an in-memory cache to store Extended tags. This is used because it is not possible to write extended tags to the translated languages EVENTLOG files. This is because the translated text has several spaces, and the extended tags could be different for the same type of event
    /// </summary>
    public class ExtTagsMgr
    {
        /// <summary>
        /// Keeps the tags for the different events, per event id, associated with a list of tags per os version
        /// </summary>
        protected Hashtable lstTags;
        /// <summary>
        /// Set to true only when the file load produced at least one entry; an empty file and an
        /// unreadable file both leave it false.
        /// </summary>
        protected bool tagsAreLoaded;

        public ExtTagsMgr()
        {
            //create an empty list for this object tags list
                lstTags = Hashtable.Synchronized(new Hashtable());

                //fill the table
                tagsAreLoaded = LoadTagsFromFile();

        }

        public bool TagsAreLoaded
        {
            get
            {
                return tagsAreLoaded;
            }
        }
        protected void AddEntryToCache(TagEntry entry)
        {
            TagsPerEvent tagEvent = null;
            try
            {
                //add the tag for that event
                if (!lstTags.ContainsKey(entry.eventID))
                {
                    // Event IDs are stored as boxed ints. GetTag's int lookups still match them,
                    // because boxed integers compare by value.
                    tagEvent = new TagsPerEvent(entry.eventID);
                    lstTags.Add(entry.eventID, tagEvent);
                }
                else
                {
                    tagEvent = (TagsPerEvent)lstTags[entry.eventID];
                }

                tagEvent.AddEntryToCache(entry);
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error inserting entry into tags cache {0}, {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "");
            }

        }

        protected bool LoadTagsFromFile()
        {
            bool result = false;
            string filePath = Config.DataFolder + "\\extended_tags.xml";
            LANDETROLog.LogInfo("Loading tags from {0}", filePath);
            try
            {
                // If LoadTags returned null, reading entries throws; the catch logs it and result
                // stays false.
                TagList lstTags = TagList.LoadTags(filePath);
                TagEntry entry = null;
                for (int i = 0; i < lstTags.entries.Count; i++)
                {
                    entry = lstTags.entries[i];
                    AddEntryToCache(entry);
                }

                LANDETROLog.LogInfo("Added {0} entries to tags cache", lstTags.entries.Count);

                if (lstTags.entries.Count > 0) result = true;

            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error loading tags {0}, {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "");
            }

            return result;
        }

        protected bool LoadTagsFromDB()
        {
            bool result = false;
            DBAccessWr dbConnection = null;
            LANDETROLog.LogInfo("Loading tags from DB..");
            try
            {
                dbConnection = new DBAccessWr();

                if (!dbConnection.Connect())
                {
                    LANDETROLog.LogError("ERROR: cannot connect to the database to get extended tags");
                    return false;
                }

                ODBCRecordSetWr recordSet = dbConnection.CreateRecordSet("SELECT * FROM TAGS_PER_EVENT");

                if (recordSet == null)
                {
                    throw new Exception("Cannot create recordset to get extended tags");
                }

                ODBCRowSetWr rowSet = recordSet.CreateRowSet();
                int recordCount = recordSet.GetRecordCount();
                // Fetches every row at once, indexes 0 through recordCount - 1, into the row set
                // that the loop below reads.
                bool fetched = recordSet.Fetch(rowSet, 0, recordCount - 1);

                if (!fetched)
                {
                    throw new Exception("Cannot create rowset to get extended tags");
                }

                ODBCRowWr tmpRow = null;
                TagEntry entry = null;
                for (int i = 0; i < recordCount; i++)
                {
                    tmpRow = rowSet.GetRowAt(i);
                    entry = new TagEntry();
                    entry.osVersion = tmpRow.GetStringField("OS_VERSION"); ;
                    entry.tagID = tmpRow.GetStringField("TAG_ID");
                    entry.eventID = tmpRow.GetIntField("EVENT_ID");
                    AddEntryToCache(entry);
                }

                LANDETROLog.LogInfo("Added {0} entries to tags cache", recordCount);

                if (recordCount > 0) result = true;

                // Keeps recordSet reachable until after the row loop, so it cannot be collected
                // while rows of its row set are still being read.
                GC.KeepAlive(recordSet);
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error loading tags {0}, {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "");
            }

            // Runs after both success and a caught failure; the early return above happens only
            // when no connection was made.
            if (dbConnection != null && dbConnection.IsConnected()) dbConnection.Disconnect();
            return result;
        }

        public string GetTag(int eventID, string osVersion, int index)
        {
            //look for the event id
            try
            {
                // Hashtable.Contains tests keys, the same as ContainsKey.
                if (!lstTags.Contains(eventID))
                {
                    LANDETROLog.LogError("Cannot find tags for eventid {0}, os {1}", eventID, osVersion);
                    return null;
                }

                TagsPerEvent tagEvent = (TagsPerEvent)lstTags[eventID];
                return tagEvent.GetTag(osVersion, index);
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error .. {0}, {1}, evid {2}, os {3}, index {4}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "", eventID, osVersion, index);
            }
            return null;
        }

    }
}
