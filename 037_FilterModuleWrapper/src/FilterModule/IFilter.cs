using System;

// The native filter module's interface type. Its native half is missing (PARTS 0.7): the struct
// holds a GCHandle to the C# filter that does the work (FilterModuleWrapper.FilterEngine).
internal struct IFilter { public IntPtr Handle; }
