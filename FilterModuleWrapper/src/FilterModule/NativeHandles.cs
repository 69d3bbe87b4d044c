using System;
using System.Runtime.InteropServices;

namespace FilterModuleWrapper
{
	/// <summary>The missing native module's create/destroy calls, over the C# FilterEngine.</summary>
	internal static unsafe class NativeHandles
	{
		/// <summary>
		/// The block lives in unmanaged memory, and its GCHandle keeps the engine alive. Each block
		/// needs exactly one DestroyFilter.
		/// </summary>
		public static IFilter* CreateFilter()
		{
			IFilter* p = (IFilter*)Marshal.AllocHGlobal(sizeof(IFilter));
			p->Handle = GCHandle.ToIntPtr(GCHandle.Alloc(new FilterEngine()));
			return p;
		}

		public static void DestroyFilter(IFilter* p)
		{
			if (p == null)
				return;
			// The handle is read from the block, so it is freed before the block.
			GCHandle.FromIntPtr(p->Handle).Free();
			Marshal.FreeHGlobal((IntPtr)p);
		}

		public static FilterEngine Get(IFilter* p)
		{
			return (FilterEngine)GCHandle.FromIntPtr(p->Handle).Target;
		}
	}
}
