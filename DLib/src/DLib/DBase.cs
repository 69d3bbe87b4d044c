using System.Collections.Generic;
using System.IO;

namespace DLib
{
    /// <summary>A folder of table files.</summary>
    public class DBase
    {
        private readonly string folder;
        /// <summary>
        /// One DTable per name, so every caller shares its rows and its lock.
        /// </summary>
        private readonly Dictionary<string, DTable> tables = new Dictionary<string, DTable>();

        public DBase(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public DTable GetTable(string name)
        {
            lock (tables)
            {
                DTable table;
                if (!tables.TryGetValue(name, out table))
                {
                    // The name becomes the file name, e.g. "events" gives events.dtb in the
                    // folder.
                    table = new DTable(Path.Combine(folder, name + ".dtb"));
                    tables.Add(name, table);
                }
                return table;
            }
        }
    }
}
