using System.IO;

namespace DbImportExport
{
    public class CFDataBlock
    {
        private byte[] m_data;
        private MemoryStream m_stream;
        private bool m_streamActive;
        private bool m_readOnly;

        /// <summary>
        /// constructor
        /// </summary>
        public CFDataBlock()
        {
            m_data = null;
            m_readOnly = false;
            m_streamActive = false;
        }

        /// <summary>
        /// returns a memory stream connected to a copy of the internal data buffer.
        /// </summary>
        public MemoryStream GetReadOnlyStream()
        {
            createStream(true);
            if (m_streamActive && m_readOnly) return m_stream;
            return null;
        }

        /// <summary>
        /// returns a memory stream that allocates new data.
        /// the provided stream is transfered to the internal
        /// data buffer when ReleaseStream is called.
        /// </summary>
        public MemoryStream GetReadWriteStream()
        {
            createStream(false);
            if (m_streamActive && !m_readOnly) return m_stream;
            return null;

        }

        /// <summary>
        /// releases access to the stream created by GetReadOnlyStream or GetReadWriteStream.
        /// </summary>
        public void ReleaseStream()
        {
            if (m_streamActive)
            {
                if (!m_readOnly)
                {
                    m_data = m_stream.ToArray();
                }
                m_stream = null;
                m_streamActive = false;
            }
        }

        /// <summary>
        /// internal function called to create the stream.
        /// </summary>
        private void createStream(bool readOnly)
        {
            if (m_streamActive) return;
            m_readOnly = readOnly;
            if (readOnly)
            {
                if (m_data == null) return;
                m_stream = new MemoryStream(m_data);
            }
            else
            {
                m_stream = new MemoryStream();
            }
            m_streamActive = true;
        }

        public bool StreamActive
        {
            get
            {
                return m_streamActive;
            }
            set
            {
                m_streamActive = value;
            }
        }

        public byte[] Data
        {
            get
            {
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }
    }
}
