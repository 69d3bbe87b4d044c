using System;

namespace SyslogCollectorWr
{
    /// <summary>The collector's API, over the managed listener SyslogCollector.</summary>
    public partial class SyslogCollectorWr
    {
        private unsafe SyslogCollector Collector
        {
            get { return NativeHandles.Get(m_pSyslogCollector); }
        }

        /// <summary>The UDP port to listen on (TCP: NSSyslogSettings TCPEnabled / TCPPort).</summary>
        public void Initialize(int port)
        {
            Collector.Initialize(port);
        }

        public void StartListening()
        {
            Collector.StartListening();
        }

        public void StopListening()
        {
            Collector.StopListening();
        }

        public void ShutDown()
        {
            Collector.ShutDown();
        }

        /// <summary>0: none; 1: a socket could not be opened; 2: another failure (database, receive).</summary>
        public long GetLastError()
        {
            return Collector.LastError;
        }

        /// <summary>
        /// In: the wanted batch size; out: the size of the batch returned. Null until that many
        /// messages are waiting; then every waiting message, as GCHandle.ToIntPtr of an ODBCRowSetWr
        /// of syslog_messages rows (what LogicProcessorWr.ProcessEvents(int, IntPtr) takes and frees).
        /// </summary>
        public unsafe void* GetReceivedEvents(int* count)
        {
            int n = *count;
            IntPtr batch = Collector.GetReceivedEvents(ref n);
            *count = n;
            return (void*)batch;
        }

        private unsafe void ReleaseCollector()
        {
            SyslogCollector collector = Collector;
            if (collector != null)
            {
                collector.ShutDown();
            }
            NativeHandles.Release(m_pSyslogCollector);
            m_pSyslogCollector = null;
        }
    }
}
