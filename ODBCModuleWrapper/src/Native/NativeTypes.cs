using System;
using System.Runtime.InteropServices;

// The native module's interface types. Its native half is missing: each one is a
// struct that holds a GCHandle to the managed object that does the work (ODBCModule.*).

public struct IDBAccess { public IntPtr Handle; }
public struct IODBCRecordSet { public IntPtr Handle; }
public struct IODBCRowSet { public IntPtr Handle; }
public struct IODBCRow { public IntPtr Handle; }

/// <summary>ODBC SQL_TIMESTAMP_STRUCT layout: year, month, day, hour, minute, second, fraction (offset 12).</summary>
[StructLayout(LayoutKind.Sequential)]
public struct STimeStamp
{
	public short year;
	public ushort month;
	public ushort day;
	public ushort hour;
	public ushort minute;
	public ushort second;
	public uint fraction;
}

/// <summary>ODBC SQL_TIME_STRUCT layout: hour, minute, second.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct STime
{
	public ushort hour;
	public ushort minute;
	public ushort second;
}

/// <summary>Allocates the interface structs in unmanaged memory and maps them to their managed objects.</summary>
internal static unsafe class NativeHandles
{
	public static T* Alloc<T>(object target) where T : unmanaged
	{
		T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
		*(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(target));
		return p;
	}

	public static object Get<T>(T* p) where T : unmanaged
	{
		if (p == null) return null;
		return GCHandle.FromIntPtr(*(IntPtr*)p).Target;
	}

	public static void Free<T>(T* p) where T : unmanaged
	{
		if (p == null) return;
		GCHandle.FromIntPtr(*(IntPtr*)p).Free();
		Marshal.FreeHGlobal((IntPtr)p);
	}
}
