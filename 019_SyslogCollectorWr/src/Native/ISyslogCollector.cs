using System;

// The native collector's interface type. Its native half is missing (PARTS 0.7): a struct that
// holds a GCHandle to the managed collector (SyslogCollectorWr.SyslogCollector) that does the work.
public struct ISyslogCollector { public IntPtr Handle; }
