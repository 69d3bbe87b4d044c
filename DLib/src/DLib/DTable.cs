using System.Collections.Generic;
using System.IO;

namespace DLib
{
    /// <summary>
    /// One table file: rows one after another, each a field count and (name, length, bytes) per field.
    /// Rows are read once and appended on Insert.
    /// </summary>
    public class DTable
    {
        private readonly string fileName;
        private readonly List<DRow> rows = new List<DRow>();

        public DTable(string fileName)
        {
            this.fileName = fileName;
            if (File.Exists(fileName))
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        DRow row = new DRow();
                        // Per row: Int32 field count, then per field a length-prefixed name, an
                        // Int32 length and the bytes. A truncated last row throws here.
                        int count = reader.ReadInt32();
                        for (int i = 0; i < count; i++)
                        {
                            string name = reader.ReadString();
                            row.SetValue(name, reader.ReadBytes(reader.ReadInt32()));
                        }
                        rows.Add(row);
                    }
                }
            }
        }

        public long RowCount
        {
            get { lock (rows) return rows.Count; }
        }

        /// <summary>Rows first..last, both inclusive.</summary>
        public List<DRow> GetRows(long first, long last)
        {
            lock (rows)
            {
                // Both ends inclusive: first 2, last 4 gives 3 rows; a range past the end throws.
                // The list is a copy, the rows are shared.
                return rows.GetRange((int)first, (int)(last - first + 1));
            }
        }

        public DRow NewRow()
        {
            return new DRow();
        }

        public void Insert(List<DRow> newRows)
        {
            lock (rows)
            {
                // File and memory change under the same lock, so RowCount matches the file.
                using (BinaryWriter writer = new BinaryWriter(new FileStream(fileName, FileMode.Append, FileAccess.Write)))
                {
                    foreach (DRow row in newRows)
                    {
                        writer.Write(row.Values.Count);
                        foreach (KeyValuePair<string, byte[]> field in row.Values)
                        {
                            writer.Write(field.Key);
                            writer.Write(field.Value.Length);
                            writer.Write(field.Value);
                        }
                        // A row joins memory only after its bytes are written; an exception leaves
                        // earlier rows of the batch in both.
                        rows.Add(row);
                    }
                }
            }
        }
    }
}
