using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSDatabaseOperations
{
	/// <summary>Settings object "ESM Settings.Database Operations".</summary>
	public static class O_DatabaseOperations
	{
		/// <summary>
		/// Looked up again on every access; this class caches no reference.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Database Operations"); }
		}
	}
}
