using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets
{
	/// <summary>Settings object "ESM Settings.Processing.Rule Sets.Syslog Rule Sets".</summary>
	public static class O_SyslogRuleSets
	{
		/// <summary>
		/// Looked up again on every access; this class keeps no reference to it.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.Syslog Rule Sets"); }
		}
	}
}
