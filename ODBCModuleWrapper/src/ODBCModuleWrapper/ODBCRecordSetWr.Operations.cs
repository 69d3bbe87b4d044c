using ODBCModule;

namespace ODBCModuleWrapper
{
	public partial class ODBCRecordSetWr
	{
		private unsafe RecordSet RecordSet
		{
			get { return (RecordSet)NativeHandles.Get(this.m_pRecordSet); }
		}

		private unsafe void ReleaseRecordSet()
		{
			NativeHandles.Free(this.m_pRecordSet);
			// Nulled after Free so this wrapper keeps no handle to the freed record set.
			this.m_pRecordSet = null;
		}

		public int GetRecordCount()
		{
			return this.RecordSet.GetRecordCount();
		}

		public unsafe ODBCRowSetWr CreateRowSet()
		{
			// Each call allocates a new handle, held by the returned wrapper.
			return new ODBCRowSetWr(NativeHandles.Alloc<IODBCRowSet>(this.RecordSet.CreateRowSet()));
		}

		/// <summary>Rows first..last (inclusive; cut at the end of the data) into the row set.</summary>
		public bool Fetch(ODBCRowSetWr rowSet, int first, int last)
		{
			return this.RecordSet.Fetch(rowSet.RowSet, first, last);
		}

		public bool Insert(ODBCRowSetWr rowSet)
		{
			return this.RecordSet.Insert(rowSet.RowSet);
		}
	}
}
