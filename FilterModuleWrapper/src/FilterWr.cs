using System.Collections;
namespace FilterModuleWrapper
{
	/// <summary>
	/// A class to wrap the native filter object.
	/// </summary>
	public class FilterWr:System.IDisposable 
	{
		private object m_tag;
		unsafe IFilter* m_pIFilter;
		private bool m_isCreated;
        private ArrayList m_filterLines;
		/// <summary>
		/// Constructor
		/// </summary>
		public FilterWr()
		{
			m_isCreated = false;
            m_filterLines = new ArrayList();
		}
		/// <summary>
		/// remove created object
		/// </summary>
		private unsafe void ReleaseFilter()
		{
			// The flag makes any later call do nothing, so the native filter is released at most
			// once.
			if (m_isCreated)
			{
				NativeHandles.DestroyFilter(m_pIFilter);
				m_isCreated = false;
			}
		}
		private void Destroy() 
		{
			ReleaseFilter();
		}


		/// <summary>
		/// Creates new filter
		/// </summary>
		public unsafe void CreateNewFilter()
		{
			//Create filter and get pointer on it
			m_pIFilter = NativeHandles.CreateFilter();
			// Set only after CreateFilter returns, so a throwing create leaves nothing for ReleaseFilter
			// to release.
			m_isCreated = true;
		}

		/// <summary>
		/// Loads the lines of a filter (a rule's condition) into the filter created by
		/// CreateNewFilter.
		/// </summary>
		public unsafe void InitFilter(selmcrmi.FiltersSettings.Filter filter)
		{
			m_filterLines.Clear();
			m_filterLines.AddRange(filter.Lines.Lines);
			NativeHandles.Get(m_pIFilter).SetLines(filter.Lines.Lines);
		}

		/// <summary>
		/// True when the row satisfies the filter's lines (see FilterEngine).
		/// </summary>
		public unsafe bool IsMatch(ODBCModuleWrapper.ODBCRowWr row)
		{
			return NativeHandles.Get(m_pIFilter).IsMatch(row);
		}

		/// <summary>
		/// User tag.
		/// </summary>
		public object Tag
		{
			get
			{
				return m_tag;
			}
			set	{m_tag = value;}
		}

		#region protected
		/// <summary>
		/// Allows an object to try to free resources and perform other cleanup 
		/// operations before object is reclaimed by garbage collection.

		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Both branches end in ReleaseFilter; disposing only says whether the call came through
			// Dispose().
			if (disposing==true)
			{
				// Release the managed resources you added in
				// this derived class here.
				Destroy();
			}
			else 
			{
				//Release the native unmanaged resources you added in
				// this derived class here.
				ReleaseFilter();
			}
		}
		#endregion //protected
		#region IDisposable Members
		///<summary>
		/// Delete wrapper object
		///</summary>
		public void Dispose() 
		{
			Dispose (true);
			// This object will be cleaned up by the Dispose method. 
			// Therefore, you should call GC.SupressFinalize to // take this object off the finalization queue 
			// and prevent finalization code for this object // from executing a second time.
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}
}
