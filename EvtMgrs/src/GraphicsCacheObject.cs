/*
 * Buffers rows for one database table in memory and writes them out in one batch. The constructor
 * opens a record set on the named table through the given connection and derives a row set from
 * it. AddRow hands out new rows from that row set for callers to fill, and SaveData inserts all
 * buffered rows and then clears the buffer. If the connection is missing or not connected, both
 * objects stay null: AddRow returns null and SaveData does nothing.
 */
using System;
using ODBCModuleWrapper;
using CmdUtils;
using selmcrmi;

namespace EvtMgrs
{
    /// <summary>
    /// Instances of this class contains a table, and knows how to save a row to it
    /// </summary>
    
    class GraphicsCacheObject
    {
        protected DBAccessWr connection;
        protected ODBCRowSetWr rowSet;
        protected ODBCRecordSetWr recordSet;
        protected string tableName="";

        public GraphicsCacheObject(string _tableName,DBAccessWr _connection)
        {
            tableName = _tableName;
            connection = _connection;
            LANDETROLog.LogInfo("Created cache object for table {0}", tableName);
            try
            {
                if (connection != null && connection.IsConnected())
                {
                    // Afterwards only the record set's row-set factory and its Insert are used; no
                    // data from this one-row query is read here.
                    string query = "SELECT TOP 1 * FROM " + _tableName;
                    recordSet = connection.CreateRecordSet(query);
                    rowSet = recordSet.CreateRowSet();
                }
                else
                {
                    LANDETROLog.LogError("Error creating rowset for table {0}", tableName);
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error initializing cache object for table {2} {0}, {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "", tableName);
            }
        }

        public void SaveData()
        {
            try
            {
                // An empty buffer is skipped, so calling SaveData when nothing was added makes no
                // database call.
                if (recordSet != null && rowSet != null && rowSet.RowCount() > 0)
                {
                    // AddRow locks the same instance, so a row cannot be added between Insert and
                    // Cleanup and then be cleared without being inserted.
                    lock (this)
                    {
                        recordSet.Insert(rowSet);
                        rowSet.Cleanup();
                    }
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error saving data for table {2} {0}, {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "", tableName);
            }
        }

        public ODBCRowWr AddRow()
        {
            try
            {
                lock (this)
                {
                    if (rowSet != null)
                    {
                        return rowSet.AddRow();
                    }
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("ERROR: unexpected error adding row to table {2} {0}, {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "", tableName);
            }
            // Reached when no row set exists or AddRow threw; callers must check for null before
            // filling the row.
            return null;
        }

        public int RowCount
        {
            get
            {
                if (rowSet != null){ return rowSet.RowCount();}
                return 0;
            }

        }
    }


}
