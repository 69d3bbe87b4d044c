/*
 * Holds one event's native pointer and its text fields, with the strings starting empty and the
 * pointer starting at zero.
 */
using System;

    public class EventsToProcess
    {
        public IntPtr Win32EventData;
        public string NotificationMessage = "";
        public string MachineName = "";
        public string LogName = "";
        public string ScanKey = "";
        /// <summary>
        /// Starts at -1 until a caller sets an index.
        /// </summary>
        public int ChunkIndex = -1;

        public EventsToProcess()
        {
            Win32EventData = IntPtr.Zero; ;
        }
    }
