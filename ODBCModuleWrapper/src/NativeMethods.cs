/*
 * Routes the wrapper's interop calls to managed code. Handle creation and release go to
 * ODBCModule.DbAccess. Error logging turns three null-terminated native strings into .NET strings
 * for LANDETROLog.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal class NativeMethods
{
	// The native module is missing: these point at its C# version (ODBCModule.DbAccess, the logger).
	public static void StopDataPreserve() => ODBCModule.DbAccess.StopDataPreserve();

	public static unsafe void ReleaseDbAccess(IDBAccess* p0) => ODBCModule.DbAccess.Release(p0);

	public static unsafe IDBAccess* CreateDbAccess() => ODBCModule.DbAccess.Create();

	public static unsafe void LogError(sbyte* p0, sbyte* p1, sbyte* p2) => GarreNo.LANDETROLog.LogError("{0} {1} {2}", new string(p0), new string(p1), new string(p2));

	/// <summary>
	/// Unlike the overload above, this one reads the third argument as 16-bit characters.
	/// </summary>
	public static unsafe void LogError(sbyte* p0, sbyte* p1, ushort* p2) => GarreNo.LANDETROLog.LogError("{0} {1} {2}", new string(p0), new string(p1), new string((char*)p2));

	/// <summary>
	/// Zeroes only the 4-byte integer at byte offset 12, then returns the same pointer.
	/// </summary>
	internal static unsafe STimeStamp* InitTimeStamp(STimeStamp* s)
	{
		*(int*)((byte*)s + 12) = 0;
		return s;
	}
}
