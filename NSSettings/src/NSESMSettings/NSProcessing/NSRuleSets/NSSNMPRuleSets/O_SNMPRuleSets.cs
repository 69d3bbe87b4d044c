using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSSNMPRuleSets
{
	/// <summary>Settings object "ESM Settings.Processing.Rule Sets.SNMP Rule Sets".</summary>
	public static class O_SNMPRuleSets
	{
		/// <summary>
		/// Looked up again on every access; this class keeps no reference to it.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("ESM Settings.Processing.Rule Sets.SNMP Rule Sets"); }
		}
	}
}
