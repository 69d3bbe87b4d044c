/*
 * Records audit entries in two places at once, but only while auditing is enabled in settings: a
 * CSV file at the audit settings path, and the esm_audit table through a shared DBHelper. Every
 * overload passes its entry type on to LogInfoDB(int, string). The file writer and the database
 * helper are static and shared by every caller. ChangeDB closes the file writer and rebuilds the
 * table from the file, and the next entry reopens the file for appending.
 */
using System;
using System.IO;

namespace EventsManagerAudit
{
	public class Audit
	{
		// Entry types the pages pass (the values of DBHelper.EventType).
		public const int Create = (int)DBHelper.EventType.Create;
		/// <summary>
		/// Both constants hold DBHelper.EventType values, so Update is 5 (Edit), the number the
		/// type column and the file's EVENT_TYPE field store.
		/// </summary>
		public const int Update = (int)DBHelper.EventType.Edit;

		/// <summary>Areas named by the Computers page; the value is the entry type written.</summary>
		public enum Categories
		{
			/// <summary>
			/// Convert.ToInt32 in the Enum overload takes this member's numeric value, so Computers
			/// entries are written as type 5.
			/// </summary>
			Computers = DBHelper.EventType.Edit
		}

        private static StreamWriter streamWriter;
        private static DBHelper dbWriter;
            

        /// <summary>
        /// The writer is opened on first use. A new file gets the column header row, and an
        /// existing one is appended to without it. AutoFlush pushes each line to the file as it is
        /// written.
        /// </summary>
        private static StreamWriter StreamWriter
		{
			get
			{
				if (streamWriter == null)
				{
                    string path = NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Path;
					if (!File.Exists(path))
					{
                        FileStream file = new FileStream(path, FileMode.CreateNew);
						streamWriter = new System.IO.StreamWriter(file);
						streamWriter.AutoFlush = true;
						streamWriter.WriteLine("EVENT_DATE,EVENT_TIME,EVENT_TYPE,INFORMATION");
					}
					else
					{
						FileStream file = new FileStream(path, FileMode.Append);
						streamWriter = new System.IO.StreamWriter(file);
						streamWriter.AutoFlush = true;
					}
				}
				return streamWriter;
			}
		}
               
        public static void LogInfo(string message, params object[] param)
		{
        }

        public static void LogInfoDB(int type, string info)
        {
            // Any failure, in the file or the database, is swallowed, so an entry can be lost
            // without the caller knowing.
            try
            {
                if (NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Enable)
                {
                    
                    if (dbWriter == null)
                    {
                        dbWriter = new DBHelper();
                    }

                    DateTime now = DateTime.Now;
                    // The file line is written before the database insert, and RewriteESMLog later
                    // rebuilds the table from these lines.
                    StreamWriter.WriteLine(
                        string.Format("{0},{1},{2},{3}", DBHelper.GetDate(now), DBHelper.GetTime(now), type.ToString(), info));

                    dbWriter.InsertEntry(now,type,info);
                }
            }
            catch(Exception)
            {
                
            }
        }


        /// <summary>The pages' audit enums (ActionType, AuditAction ...) hold entry type values.</summary>
        public static void LogInfoDB(Enum type, string info)
        {
            LogInfoDB(Convert.ToInt32(type), info);
        }

        /// <summary>A change in the queries or logs of a log type: written as an edit.</summary>
        public static void LogInfoDB(selmcrmi.DbStructure.LogType logType, string info)
        {
            // The logType value is not recorded; only the Edit type and the text reach the file
            // and the table.
            LogInfoDB((int)DBHelper.EventType.Edit, info);
        }

        public static void ResetSqlConnection()
        {
            if (dbWriter != null)
            {
                dbWriter.ResetSqlConnection();                    
            }
        }

        public static void ChangeDB(System.Data.SqlClient.SqlConnection sqlConnection)
        {
               
            if (NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Enable)
            {
                // Closing the writer releases its write handle on the audit file before
                // RewriteESMLog opens the file for reading. The next LogInfoDB reopens it in
                // append mode.
                Reset();
                if (dbWriter == null)
                {
                    dbWriter = new DBHelper();
                }
                dbWriter.RewriteESMLog(sqlConnection);
            }
        }
        
        public static void Reset()
        {
            try
            {
                // When no writer is open, this throws on null and the catch turns the call into a
                // no-op.
                streamWriter.Close();
                streamWriter = null;
            }
            catch
            {
            }
           
        }
		
		
	}
}
