/*
 * Serializable metadata for a compound file: creation time, instance id, first and last dates of
 * the exported range, a Unicode-database flag and the list of CFDataBlockInfo records. A new
 * footer starts with an empty block list, the current time as its creation date and the Unicode
 * flag set to true. Its properties get and set these fields directly.
 */
using System;
using System.Collections.Generic;

namespace DbImportExport
{
    [Serializable]
    public class CompoundFileFooter
    {
        private DateTime m_creationDate;
        private string m_instanceId;
        private DateTime m_dateRangeFirst;
        private DateTime m_dateRangeLast;

        private bool m_unicodeDatabase;

        /// <summary>
        /// Each CFDataBlockInfo gives the offset, length and name of one block.
        /// </summary>
        private List<CFDataBlockInfo> m_blocksInfos;
        private Dictionary<string, object> m_extraData;
        

        public CompoundFileFooter()
        {
            // Collections start empty rather than null, so callers can add entries without
            // checking for null.
            m_blocksInfos = new List<CFDataBlockInfo>();
            m_extraData = new Dictionary<string, object>();
            // The creation date is taken at construction, not when the file is written.
            m_creationDate = DateTime.Now;
            m_unicodeDatabase = true;
        }

        public DateTime CreationDate
        {
            get
            {
                return m_creationDate;
            }
            set
            {
                m_creationDate = value;
            }
        }

        public string InstanceId
        {
            get
            {
                return m_instanceId;
            }
            set
            {
                m_instanceId = value;
            }
        }

        public List<CFDataBlockInfo> BlocksInfos
        {
            get
            {
                return m_blocksInfos;
            }
            set
            {
                m_blocksInfos = value;
            }
        }

        public DateTime DateRangeFirst
        {
            get
            {
                return m_dateRangeFirst;
            }
            set
            {
                m_dateRangeFirst = value;
            }
        }

        public DateTime DateRangeLast
        {
            get
            {
                return m_dateRangeLast;
            }
            set
            {
                m_dateRangeLast = value;
            }
        }

        public bool UnicodeDatabase
        {
            get
            {
                return m_unicodeDatabase;
            }
            set
            {
                m_unicodeDatabase = value;
            }
        }
    }
}
