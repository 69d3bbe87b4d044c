using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// P/Invoke declarations for the native database access module; every entry uses the Cdecl calling
/// convention and records the native last error.
/// </summary>
internal class NativeMethods
{
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void StopDataPreserve();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReleaseDbAccess(IDBAccess* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe IDBAccess* CreateDbAccess();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void LogError(sbyte* p0, sbyte* p1, sbyte* p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void LogError(sbyte* p0, sbyte* p1, ushort* p2);

	/// <summary>
	/// Zeroes only the four bytes at offset 12 and leaves the other fields as they are; returns the
	/// same pointer so calls can be chained.
	/// </summary>
	internal static unsafe STimeStamp* InitTimeStamp(STimeStamp* s)
	{
		*(int*)((byte*)s + 12) = 0;
		return s;
	}
}
