using System;
using System.Collections.Generic;
using System.IO;
using selmcrmi.DbConnections;

namespace DLib.Misc
{
    /// <summary>
    /// The product's local file store: one folder per database (DbConnsMgr.MainInternalDbConn Path\DbName),
    /// one file per table. Opened databases are kept until CloseAllDbs.
    /// </summary>
    public static class DBaseMgr
    {
        private static readonly Dictionary<string, DBase> openDbs = new Dictionary<string, DBase>();

        /// <summary>Gives the internal database connection a path (the data folder) when it has none.</summary>
        public static void AdjustDbPath()
        {
            DbConnInfo conn = DbConnsMgr.MainInternalDbConn;
            bool changed = false;
            if (string.IsNullOrEmpty(conn.Path))
            {
                conn.Path = selmcrmi.Config.DataFolder;
                changed = true;
            }
            if (string.IsNullOrEmpty(conn.DbName))
            {
                conn.DbName = "esmdata";
                changed = true;
            }
            if (changed)
            {
                DbConnsMgr.MainInternalDbConn = conn;
            }
        }

        public static DBase GetMainDBase()
        {
            AdjustDbPath();
            DbConnInfo conn = DbConnsMgr.MainInternalDbConn;
            string folder = Path.Combine(conn.Path, conn.DbName);
            lock (openDbs)
            {
                DBase db;
                if (!openDbs.TryGetValue(folder, out db))
                {
                    db = new DBase(folder);
                    openDbs.Add(folder, db);
                }
                return db;
            }
        }

        public static void CloseAllDbs()
        {
            lock (openDbs)
            {
                openDbs.Clear();
            }
        }
    }
}
