/*
 * Holds a row set pointer that callers can read with GetIRowSet or drop with Detach, and frees the
 * pointer on disposal.
 */
using System;
using System.Runtime.InteropServices;

namespace ODBCModuleWrapper
{
	public partial class ODBCRowSetWr : IDisposable
	{
		public unsafe void Detach()
		{
			this.m_pRowSet = null;
		}

		public unsafe IODBCRowSet* GetIRowSet()
		{
			return this.m_pRowSet;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Explicit disposal calls ReleaseRowSet, while the finalizer path calls DestroyRowSet.
			if (disposing)
			{
				this.ReleaseRowSet();
				return;
			}
			this.DestroyRowSet();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~ODBCRowSetWr()
		{
			this.Dispose(false);
		}

		private unsafe IODBCRowSet* m_pRowSet;
	}
}
