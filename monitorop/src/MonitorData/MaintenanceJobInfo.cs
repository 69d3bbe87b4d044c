/*
 * Holds the state of one maintenance job as a serializable data object with plain get and set
 * properties.
 */
using System;

namespace monitorop.MonitorData
{
	[Serializable]
	public class MaintenanceJobInfo
	{
		string m_jobId;
		System.Guid m_crmiJobId;
		DateTime m_startTime;
		long m_percentCompleted;
		JobState m_state;

		public  MaintenanceJobInfo()
		{
			// A new job starts Queued, with its start time set to the local current time; the
			// other fields keep their defaults (null, empty Guid, 0).
			StartTime = DateTime.Now;
			State = JobState.Queued;
		}

		public string JobId
		{
			set
			{
				m_jobId = value;
			}
			get
			{
				return m_jobId;
			}
		}

		public System.Guid CrmiJobId
		{
			set
			{
				m_crmiJobId = value;
			}
			get
			{
				return m_crmiJobId;
			}
		}

		public DateTime StartTime
		{
			set
			{
				m_startTime = value;
			}
			get
			{
				return m_startTime;
			}
		}

		public long PercentCompleted
		{
			set
			{
				m_percentCompleted = value;
			}
			get
			{
				return m_percentCompleted;
			}
		}

		public JobState State
		{
			set
			{
				m_state = value;
			}
			get
			{
				return m_state;
			}
		}

	
	}
}
