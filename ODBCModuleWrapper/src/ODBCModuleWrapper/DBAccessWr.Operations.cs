using ODBCModule;

namespace ODBCModuleWrapper
{
	/// <summary>The working members over the C# module.</summary>
	public partial class DBAccessWr
	{
		private unsafe DbAccess Access
		{
			get { return (DbAccess)NativeHandles.Get(this.m_pDbAccess); }
		}

		public bool Connect()
		{
			return this.Access.Connect();
		}

		/// <summary>False once released (a finalizer, e.g. EvtMgrs GraphicsCacheMgr's, may ask after this one's ran).</summary>
		public bool IsConnected()
		{
			return this.Access != null && this.Access.IsConnected();
		}

		public void Disconnect()
		{
			this.Access.Disconnect();
		}

		public bool ExecuteQuery(string sql)
		{
			return this.Access.ExecuteQuery(sql);
		}

		/// <summary>Negative on failure.</summary>
		public long ExecuteScalarQuery(string sql)
		{
			return this.Access.ExecuteScalarQuery(sql);
		}

		public ODBCRecordSetWr CreateRecordSet(string sql)
		{
			return Wrap(this.Access.CreateRecordSet(sql, false));
		}

		public ODBCRecordSetWr CreateReadOnlyRecordSet(string sql)
		{
			return Wrap(this.Access.CreateRecordSet(sql, true));
		}

		private static unsafe ODBCRecordSetWr Wrap(RecordSet recordSet)
		{
			return recordSet == null ? null : new ODBCRecordSetWr(NativeHandles.Alloc<IODBCRecordSet>(recordSet));
		}
	}
}
