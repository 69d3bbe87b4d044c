using System;
using System.Globalization;

namespace selmcrmi.ServiceState
{
	/// <summary>The last database maintenance run and its result (1 ok, 0 failed).</summary>
	public static class DbOpsStateVars
	{
		public static DateTime LastRun
		{
			get { return StateValues.GetDate(StateValues.Obj("DbOps"), "LastRun"); }
			set { StateValues.SetDate(StateValues.Obj("DbOps"), "LastRun", value); }
		}

		public static int LastRunState
		{
			get { return StateValues.GetInt(StateValues.Obj("DbOps"), "LastRunState"); }
			// Written with the invariant culture so the stored digits do not depend on the current
			// locale.
			set { StateValues.Set(StateValues.Obj("DbOps"), "LastRunState", value.ToString(CultureInfo.InvariantCulture)); }
		}
	}
}
