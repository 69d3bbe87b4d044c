/*
 * Serializable start/stop pair. The constructor sets Start to DateTime.MaxValue and Stop to
 * DateTime.MinValue as unset markers, which GenerateFileName replaces with the current time.
 */
using System;

namespace DbImportExport
{
    [Serializable]
    public class DateRange
    {
        private DateTime m_start;
        private DateTime m_stop;

        public DateRange()
        {
            Start = DateTime.MaxValue;
            Stop = DateTime.MinValue;
        }

        public DateTime Start
        {
            get { return m_start; }
            set { m_start = value; }
        }

        public DateTime Stop
        {
            get { return m_stop; }
            set { m_stop = value; }
        }
    }
}
