using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers
{
	/// <summary>Settings object "General Settings.Alerting Options.Email.Servers".</summary>
	public static class O_Servers
	{
		/// <summary>
		/// Parent of the C_Server children; looked up again on every access.
		/// </summary>
		public static DObj _DObj
		{
			get { return ConfigMgr.LocObj("General Settings.Alerting Options.Email.Servers"); }
		}
	}
}
