using System;

// The native collector's interface type. Its native half is missing: a struct that
// holds a GCHandle to the managed collector (SyslogCollectorWr.SyslogCollector) that does the work.
public struct ISyslogCollector { public IntPtr Handle; }
