using System;
using System.IO;

namespace EventsManagerAudit
{
	/// <summary>
	/// Writes each audit event to the CSV file and the SQL table, and can rebuild the table from
	/// that file when the database changes.
	/// </summary>
	public class Audit
	{

        private static StreamWriter streamWriter;
        private static DBHelper dbWriter;
            

        private static StreamWriter StreamWriter
		{
			get
			{
				// The writer is opened once and kept open; Reset closes it so the next access
				// reopens the file.
				if (streamWriter == null)
				{
                    string path = NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Path;
					// The header row is written only when the file is new, so appended files keep
					// a single header.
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

        /// <summary>
        /// Every failure is swallowed, so a broken file or database never reaches the caller; the
        /// CSV line is written before the insert, so the file can hold rows the table lacks.
        /// </summary>
        public static void LogInfoDB(int type, string info)
        {
            try
            {
                if (NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Enable)
                {
                    
                    if (dbWriter == null)
                    {
                        dbWriter = new DBHelper();
                    }

                    DateTime now = DateTime.Now;
                    // Fields are joined with commas and the info text is not quoted, so info
                    // containing a comma makes a row that RewriteESMLog skips.
                    StreamWriter.WriteLine(
                        string.Format("{0},{1},{2},{3}", DBHelper.GetDate(now), DBHelper.GetTime(now), type.ToString(), info));

                    dbWriter.InsertEntry(now,type,info);
                }
            }
            catch(Exception)
            {
                
            }
        }


        public static void ResetSqlConnection()
        {
            if (dbWriter != null)
            {
                dbWriter.ResetSqlConnection();                    
            }
        }

        /// <summary>
        /// Closing the CSV writer first releases the file handle before RewriteESMLog opens the
        /// same path for reading.
        /// </summary>
        public static void ChangeDB(System.Data.SqlClient.SqlConnection sqlConnection)
        {
               
            if (NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.Enable)
            {
                Reset();
                if (dbWriter == null)
                {
                    dbWriter = new DBHelper();
                }
                dbWriter.RewriteESMLog(sqlConnection);
            }
        }
        
        /// <summary>
        /// If the writer was never opened, Close throws on null and the catch turns the call into a
        /// no-op.
        /// </summary>
        public static void Reset()
        {
            try
            {
                streamWriter.Close();
                streamWriter = null;
            }
            catch
            {
            }
           
        }
		
		
	}
}
