/*
 * Serializable record of where one data block lies in a compound file: its starting byte offset,
 * its byte length and its name. CompoundFileFooter keeps a list of these records.
 */
using System;

namespace DbImportExport
{
    [Serializable]
    public class CFDataBlockInfo
    {
        /// <summary>
        /// Offset and length are longs, so positions past the int range can be recorded.
        /// </summary>
        private long m_offset;
        private long m_length;
        private string m_name;

        public long Offset
        {
            get
            {
                return m_offset;
            }
            set
            {
                m_offset = value;
            }
        }

        public long Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }
    }
}
