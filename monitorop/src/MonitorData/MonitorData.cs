/*
 * Plain serializable records for monitor data: a job's target and progress, and scan counters for
 * each machine and log. Every value is a public read/write property over a private field, and each
 * class has a public parameterless constructor, which is the shape XmlSerializer needs to write
 * and read these objects as XML. MachineStats.Add is the only logic here: it merges a newer report
 * into an accumulated total, summing the counters and carrying over the latest state fields.
 */
using System;
using System.Xml.Serialization;

namespace monitorop.MonitorData
{
    /// <summary>
    /// Holds one job's identity, target computer and log, start time and progress; no value is
    /// checked or limited.
    /// </summary>
    [Serializable]
    public class JobInfo
    {
        public JobInfo()
        { }

        private string m_jobId;

        public string JobId
        {
            get { return m_jobId; }
            set { m_jobId = value; }
        }
        private string m_targetComputer;

        public string TargetComputer
        {
            get { return m_targetComputer; }
            set { m_targetComputer = value; }
        }
        private bool m_started;
        public bool Started
        {
            get { return m_started; }
            set { m_started = value; }
        }
        private int m_progress;

        public int Progress
        {
            get { return m_progress; }
            set { m_progress = value; }
        }
        private string m_targetLog;

        public string TargetLog
        {
            get { return m_targetLog; }
            set { m_targetLog = value; }
        }

        private DateTime m_startTime;

        public DateTime StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }


    }


    /// <summary>
    /// Counters for one log on one machine; Machine plus LogName identify the entry, and TimeStamp
    /// records when the report was made.
    /// </summary>
    [Serializable]
    public class MachineStats
    {
        public MachineStats()
        {
            // Names start empty rather than null, so a fresh object never carries null strings
            // into keys or comparisons.
            LogName = "";
            Machine = "";
            ScannedMessages = 0;
            CriticalSecMessages = 0;
            HighSecMessages = 0;
            MediumSecMessages = 0;
            LowSecMessages = 0;
            UnclassifiedMessages = 0;
            NoSuccessfullScans = 0;
            NoFailedScans = 0;
            LastScanSucceded = false;
            // NoiseMessages, LastScanDate and TimeStamp are left at their type defaults.
            IsScanning = false;
        }
        private int m_scannedMessages;

        public int ScannedMessages
        {
            get { return m_scannedMessages; }
            set { m_scannedMessages = value; }
        }
        private int m_criticalSecMessages;

        public int CriticalSecMessages
        {
            get { return m_criticalSecMessages; }
            set { m_criticalSecMessages = value; }
        }
        private int m_highSecMessages;

        public int HighSecMessages
        {
            get { return m_highSecMessages; }
            set { m_highSecMessages = value; }
        }
        private int m_mediumSecMessages;

        public int MediumSecMessages
        {
            get { return m_mediumSecMessages; }
            set { m_mediumSecMessages = value; }
        }
        private int m_lowSecMessages;

        public int LowSecMessages
        {
            get { return m_lowSecMessages; }
            set { m_lowSecMessages = value; }
        }
        private int m_unclassifiedMessages;

        public int UnclassifiedMessages
        {
            get { return m_unclassifiedMessages; }
            set { m_unclassifiedMessages = value; }
        }
        private int m_noiseMessages;

        public int NoiseMessages
        {
            get { return m_noiseMessages; }
            set { m_noiseMessages = value; }
        }
        private string m_logName;

        public string LogName
        {
            get { return m_logName; }
            set { m_logName = value; }
        }
        private string m_machine;

        public string Machine
        {
            get { return m_machine; }
            set { m_machine = value; }
        }
        private int m_noSuccessfullScans;

        public int NoSuccessfullScans
        {
            get { return m_noSuccessfullScans; }
            set { m_noSuccessfullScans = value; }
        }
        private int m_noFailedScans;

        public int NoFailedScans
        {
            get { return m_noFailedScans; }
            set { m_noFailedScans = value; }
        }

        private DateTime m_lastScanDate;

        public DateTime LastScanDate
        {
            get { return m_lastScanDate; }
            set { m_lastScanDate = value; }
        }
        private bool m_lastScanSucceded;

        public bool LastScanSucceded
        {
            get { return m_lastScanSucceded; }
            set { m_lastScanSucceded = value; }
        }
        private bool m_isScanning;

        public bool IsScanning
        {
            get { return m_isScanning; }
            set { m_isScanning = value; }
        }
        DateTime m_timeStamp;

        public DateTime TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }

        /// <summary>
        /// Merges a report into this running total; Machine and LogName are not touched, so the
        /// result stays the total for this entry's own machine and log.
        /// </summary>
        public void Add(MachineStats other)
        {
            m_criticalSecMessages += other.CriticalSecMessages;
            m_highSecMessages += other.HighSecMessages;
            m_mediumSecMessages += other.MediumSecMessages;
            m_lowSecMessages += other.LowSecMessages;
            m_unclassifiedMessages += other.UnclassifiedMessages;
            m_noiseMessages += other.NoiseMessages;
            m_noSuccessfullScans += other.NoSuccessfullScans;
            m_noFailedScans += other.NoFailedScans;
            m_scannedMessages += other.ScannedMessages;
            // Scanning state is not a count, so the newest report replaces it instead of being
            // added.
            m_isScanning = other.IsScanning;
            // The last-scan fields change only when the report itself counted a scan. Example: a
            // total with 3 successes gets a report with 0 successes, 1 failure and date D, so the
            // counts become 3 and 1, LastScanDate becomes D and LastScanSucceded becomes false; a
            // report with no scans keeps the earlier date and result.
            if (other.NoFailedScans + other.NoSuccessfullScans > 0)
            {
                m_lastScanDate = other.LastScanDate;
                m_lastScanSucceded = other.LastScanSucceded;
            }
            // Always taken from the report, so the total carries the time of the most recent
            // merge.
            m_timeStamp = other.TimeStamp;
        }

    }



}
