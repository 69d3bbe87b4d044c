/*
 * Holds four values (chunk size, computer name, job id and a stop-if-running flag), with defaults
 * set by the constructor and no checks in any setter.
 */
namespace W3celffDP
{
    public class W3celffScanStart
    {
        private bool m_stopScanIfRunning;
        private long m_chunkSize;
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        private string m_computerName;
        private string m_jobId;

        public W3celffScanStart()
        {
            m_chunkSize = 10000;
            m_jobId = "N/A";
            m_stopScanIfRunning = false;
        }

        public long ChunkSize
        {
            get { return m_chunkSize; }
            // Any value is stored as given, including zero or negative.
            set { m_chunkSize = value; }
        }

        public string ComputerName
        {
            get { return m_computerName; }
            set { m_computerName = value; }
        }

        public string JobId
        {
            get { return m_jobId; }
            set { m_jobId = value; }
        }

        public bool StopScanIfRunning
        {
            get { return m_stopScanIfRunning; }
            set { m_stopScanIfRunning = value; }
        }
    }
}
