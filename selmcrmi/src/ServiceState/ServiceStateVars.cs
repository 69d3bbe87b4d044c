using System;

namespace selmcrmi.ServiceState
{
	/// <summary>When the daily digest last went out, and each computer's last audit (checks) time.</summary>
	public static class ServiceStateVars
	{
		public static DateTime LastDigestDate
		{
			get { return StateValues.GetDate(StateValues.Obj("Service"), "LastDigestDate"); }
			set { StateValues.SetDate(StateValues.Obj("Service"), "LastDigestDate", value); }
		}

		public static DateTime GetLastAuditTime(Guid computerId)
		{
			return StateValues.GetDate(StateValues.Obj("LastAuditTimes"), computerId.ToString());
		}

		public static void SetLastAuditTime(Guid computerId, DateTime time)
		{
			StateValues.SetDate(StateValues.Obj("LastAuditTimes"), computerId.ToString(), time);
		}
	}
}
