using System;

namespace selmcrmi.ImportExportSettings
{
	public class Schedule
	{
		public DateTime StartDate;
		/// <summary>Hours between runs.</summary>
		public int Interval;
		/// <summary>Allowed hours, as NormalOpTimeEncoder text.</summary>
		public string TimeFrame;
	}
}
