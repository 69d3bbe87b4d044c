/*
 * Wraps a record set pointer that the caller supplies. The wrapper does not create it, but it
 * releases it through ReleaseRecordSet on Dispose or finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace ODBCModuleWrapper
{
	public partial class ODBCRecordSetWr : IDisposable
	{
		public unsafe ODBCRecordSetWr(IODBCRecordSet* pRecordSet)
		{
			this.m_pRecordSet = pRecordSet;
		}

		private void Destroy()
		{
			this.ReleaseRecordSet();
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches end in ReleaseRecordSet; the disposing branch just goes through
			// Destroy first.
			if (disposing)
			{
				this.Destroy();
				return;
			}
			this.ReleaseRecordSet();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		~ODBCRecordSetWr()
		{
			this.Dispose(false);
		}

		private unsafe IODBCRecordSet* m_pRecordSet;
	}
}
