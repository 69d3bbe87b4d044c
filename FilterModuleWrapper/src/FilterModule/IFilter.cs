using System;

// The native filter module's interface type. Its native half is missing: the struct
// holds a GCHandle to the C# filter that does the work (FilterModuleWrapper.FilterEngine).
internal struct IFilter { public IntPtr Handle; }
