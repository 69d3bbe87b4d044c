using System;
using selmcrmi.ServiceState;

namespace selmcrmi.ChangeTracking
{
	/// <summary>
	/// When something last changed, kept with the service's state ("Service State.Change Tracking",
	/// key "&lt;name&gt;.&lt;type&gt;"). A change never recorded gives 01/01/0001.
	/// </summary>
	public static class ChangeInfoMgr
	{
		public static DateTime GetLastChangeDate(string name, ChangeType type)
		{
			return StateValues.GetDate(StateValues.Obj("Change Tracking"), name + "." + type);
		}

		/// <summary>When the settings store was last changed (SyslogCollectorPlugin rebuilds its rules when this moves on).</summary>
		public static DateTime GetDbTimeStamp()
		{
			return ConfigMgr.LastUIActivity;
		}
	}
}
