/*
 * Wraps a native collector pointer: the constructor creates it through NativeHandles and sets its
 * EsmInstanceId, and disposal hands it to ReleaseCollector.
 */
using System;

namespace SyslogCollectorWr
{
    public partial class SyslogCollectorWr : IDisposable
    {
        /// <summary>
        /// Null until the constructor assigns it.
        /// </summary>
        unsafe ISyslogCollector* m_pSyslogCollector = null;
        public unsafe SyslogCollectorWr(string esmInstanceId)
        {
            
            m_pSyslogCollector = NativeHandles.CreateSyslogCollector();
            // Set right after creation, so the collector carries the id from the start.
            NativeHandles.Get(m_pSyslogCollector).EsmInstanceId = esmInstanceId;
        }
        private void Destroy()
        {
            ReleaseCollector();
        }
        /// <summary>
        /// Both branches end in ReleaseCollector(); disposing only decides whether the call goes through Destroy.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Destroy();
            }
            else
            {
                ReleaseCollector();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // ReleaseCollector has already run, so the runtime is told not to finalize this
            // object.
            GC.SuppressFinalize(this);
        }
    }
}
