using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSW3CRuleSets
{
	/// <summary>Settings object "ESM Settings.Processing.Rule Sets.W3C Rule Sets".</summary>
	public static class O_W3CRuleSets
	{
		/// <summary>
		/// Looked up again on every access; this class keeps no reference to it.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.W3C Rule Sets"); }
		}
	}
}
