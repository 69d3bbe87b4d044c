/*
 * Appends operation trace lines to a CSV file in the debug folder, but only when the global
 * configuration's Flags value is exactly the string 0x8020. The writer is opened lazily on the
 * first traced line. It is shared by all calls until Reset closes it, and the next line opens it
 * again.
 */
using System;
using System.IO;
using selmcrmi;

namespace EventsManagerAudit
{
	public class AuditOperation
	{
        private static StreamWriter streamWriter;

        private static StreamWriter StreamWriter
        {
            get
            {
                if (streamWriter == null)
                {
                    // A new file gets a header row. The embedded \n plus WriteLine's own line
                    // ending leave a blank line after it.
                    string path = Config.DebugFolder + "\\" + NSESMSettings.NSAdvancedSettings.NSAuditSettings.O_AuditSettings.TFileName;
                    if (!File.Exists(path))
                    {
                        FileStream file = new FileStream(path, FileMode.CreateNew);
                        streamWriter = new System.IO.StreamWriter(file);
                        streamWriter.AutoFlush = true;
                        streamWriter.WriteLine("DateTime,Operation Code, Operation Data\n");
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

        public static void LogInfo(string opcode)
        {
            // Traces the opcode with an empty data column.
            LogInfo(opcode, "");
        }

        

        public static void LogInfo(string opcode, string paramData)
        {
            try
            {
                GlobalConfig config = new GlobalConfig();
                // Flags is compared as text, so a value with different case or extra spaces does
                // not match and nothing is written.
                if (config.Flags == "0x8020")
                {
                    // The opcode is written as the hexadecimal form of its string hash code, not
                    // as its text. paramData follows unchanged.
                    StreamWriter.WriteLine(string.Format("{0}, {1}, {2}", DateTime.Now, opcode.GetHashCode().ToString("X"), paramData));
                }
            }
            catch
            {
            }
             
        }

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
