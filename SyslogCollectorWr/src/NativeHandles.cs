using System;
using System.Runtime.InteropServices;

namespace SyslogCollectorWr
{
    /// <summary>The native module's entry points, in C# (its native half is missing).</summary>
    internal static unsafe class NativeHandles
    {
        public static ISyslogCollector* CreateSyslogCollector()
        {
            ISyslogCollector* p = (ISyslogCollector*)Marshal.AllocHGlobal(sizeof(ISyslogCollector));
            // The GCHandle keeps the collector reachable while only native code holds the pointer.
            // Every Create needs exactly one Release, which frees the handle and then the block.
            p->Handle = GCHandle.ToIntPtr(GCHandle.Alloc(new SyslogCollector()));
            return p;
        }

        public static SyslogCollector Get(ISyslogCollector* p)
        {
            return p == null ? null : (SyslogCollector)GCHandle.FromIntPtr(p->Handle).Target;
        }

        public static void Release(ISyslogCollector* p)
        {
            if (p == null) return;
            GCHandle.FromIntPtr(p->Handle).Free();
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }
}
