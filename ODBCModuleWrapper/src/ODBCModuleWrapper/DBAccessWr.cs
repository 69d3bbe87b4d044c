/*
 * Owns one database access handle from NativeMethods.CreateDbAccess for the object's lifetime. It
 * hands the handle back through NativeMethods.ReleaseDbAccess, either on Dispose or in the
 * finalizer.
 */
using System;
using System.Runtime.InteropServices;

namespace ODBCModuleWrapper
{
	public partial class DBAccessWr : IDisposable
	{
		public unsafe DBAccessWr()
		{
			this.m_pDbAccess = NativeMethods.CreateDbAccess();
		}

		private unsafe void ReleaseAccess()
		{
			// Setting the pointer to null after release makes a second Dispose, or a later
			// finalizer run, do nothing, so the handle is released at most once.
			if (!(null == this.m_pDbAccess))
			{
				NativeMethods.ReleaseDbAccess(this.m_pDbAccess);
				this.m_pDbAccess = null;
			}
		}

		private void DestroyAccess()
		{
			this.ReleaseAccess();
		}

		public static void StopDataPreserve()
		{
			NativeMethods.StopDataPreserve();
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.DestroyAccess();
				return;
			}
			this.ReleaseAccess();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~DBAccessWr()
		{
			this.Dispose(false);
		}

		private unsafe IDBAccess* m_pDbAccess;
	}
}
