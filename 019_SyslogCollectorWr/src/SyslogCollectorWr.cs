using System;

namespace SyslogCollectorWr
{
    public partial class SyslogCollectorWr : IDisposable
    {
        unsafe ISyslogCollector* m_pSyslogCollector = null;
        public unsafe SyslogCollectorWr(string esmInstanceId)
        {
            
            m_pSyslogCollector = Module1.CreateSyslogCollector();
            Module1.Get(m_pSyslogCollector).EsmInstanceId = esmInstanceId;
        }
        private void Destroy()
        {
            dk();
        }
        /// <summary>
        /// Both branches end in dk(); s only decides whether the call goes through Destroy.
        /// </summary>
        protected virtual void Dispose(bool s)
        {
            if (s)
            {
                Destroy();
            }
            else
            {
                dk();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so finalization is suppressed to keep it from running
            // twice.
            GC.SuppressFinalize(this);
        }
    }
}
