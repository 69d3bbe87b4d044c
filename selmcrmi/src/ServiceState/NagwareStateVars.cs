using System;
using System.Globalization;

namespace selmcrmi.ServiceState
{
	/// <summary>When the licence reminder mail was last sent and for which licence state (SelmProcessor's ALERT_KEY_* values).</summary>
	public static class NagwareStateVars
	{
		public static DateTime LastNagwareEmailDate
		{
			get { return StateValues.GetDate(StateValues.Obj("Nagware"), "LastNagwareEmailDate"); }
			set { StateValues.SetDate(StateValues.Obj("Nagware"), "LastNagwareEmailDate", value); }
		}

		public static int LastLicenseState
		{
			get { return StateValues.GetInt(StateValues.Obj("Nagware"), "LastLicenseState"); }
			set { StateValues.Set(StateValues.Obj("Nagware"), "LastLicenseState", value.ToString(CultureInfo.InvariantCulture)); }
		}
	}
}
