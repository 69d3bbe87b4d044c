/*
 * Tracks how many users hold a named remote connection and when it was last touched. The
 * constructor counts as the first reference, Release decrements the count, and IsInUse reports
 * whether the count is above zero.
 */
using System;

namespace EvtMgrs
{
    class ConnectionInfo
    {
        /// <summary>
        /// Updated on every AddReference and Release, so it records the latest change in either
        /// direction.
        /// </summary>
        public DateTime lastReferenceTime;
        protected int refCount;
        protected string remoteName;

        public ConnectionInfo(string _remoteName)
        {
            lastReferenceTime = DateTime.Now;
            remoteName = _remoteName;
            this.AddReference();
        }

        public void AddReference()
        {
            System.Threading.Interlocked.Increment(ref refCount);
            lastReferenceTime = DateTime.Now;
            LANDETROLog.LogInfo("Added reference to {0}; remaining usage ref {1}",remoteName,refCount);
        }

        public void Release()
        {
            System.Threading.Interlocked.Decrement(ref refCount);
            lastReferenceTime = DateTime.Now;
            LANDETROLog.LogInfo("Released reference to {0}; remaining usage ref {1}", remoteName,refCount);
        }

        public bool IsInUse()
        {
            return refCount > 0;
        }

        public string RemoteName
        {
            get{return remoteName;}
        }
    }
}
