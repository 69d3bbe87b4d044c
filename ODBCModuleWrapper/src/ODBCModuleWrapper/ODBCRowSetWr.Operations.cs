using ODBCModule;

namespace ODBCModuleWrapper
{
	public partial class ODBCRowSetWr
	{
		public unsafe ODBCRowSetWr(IODBCRowSet* pRowSet)
		{
			this.m_pRowSet = pRowSet;
		}

		internal unsafe RowSet RowSet
		{
			get { return (RowSet)NativeHandles.Get(this.m_pRowSet); }
		}

		private unsafe void ReleaseRowSet()
		{
			NativeHandles.Free(this.m_pRowSet);
			// Nulled after Free so the wrapper keeps no handle to the freed row set.
			this.m_pRowSet = null;
		}

		private void DestroyRowSet()
		{
			this.ReleaseRowSet();
		}

		public unsafe ODBCRowWr AddRow()
		{
			return new ODBCRowWr(NativeHandles.Alloc<IODBCRow>(this.RowSet.AddRow()));
		}

		public unsafe ODBCRowWr GetRowAt(int index)
		{
			// Each call allocates a new handle, even for the same row; an index past RowCount
			// throws.
			return new ODBCRowWr(NativeHandles.Alloc<IODBCRow>(this.RowSet.Rows[index]));
		}

		public int RowCount()
		{
			return this.RowSet.Rows.Count;
		}

		/// <summary>Empties the row set.</summary>
		public void Cleanup()
		{
			this.RowSet.Rows.Clear();
		}
	}
}
