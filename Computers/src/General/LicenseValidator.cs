/*
 * Reads license details for a key through a native library and exposes them as read-only
 * properties. The constructor validates at once: a result struct is first filled with pessimistic
 * values, then passed by reference to ProcessDataEx. If that does not mark it valid,
 * ProcessDataExOld is tried on a separate struct. Any exception is swallowed, so after a failure
 * the pessimistic values stay in place and the properties report an invalid, expired evaluation
 * license.
 */
using System.Runtime.InteropServices;

namespace General
{
    internal class LicenseValidator
    {
        /// <summary>
        /// Holds the current validation result; every property reads from it.
        /// </summary>
        private ExData exData;

        [DllImport("plmodlop.dll")]
        private static extern int ProcessDataEx([MarshalAs(UnmanagedType.LPStr)] string p_strSerial, ref ExData exData);

        [DllImport("plmodlop.dll")]
        private static extern int ProcessDataExOld([MarshalAs(UnmanagedType.LPStr)] string p_strSerial, ref ExData exData);

        [DllImport("plmodlop.dll")]
        public static extern int Initialize([MarshalAs(UnmanagedType.LPStr)] string p_strSerial);

        [DllImport("plmodlop.dll")]
        public static extern void Uninitialize(int p_handle);

        public LicenseValidator(string key)
        {
            ValidateLicense(key);
        }

        /// <summary>
        /// Marshalled by reference to the native calls, so the field order and types must match the
        /// layout the library expects; bool fields marshal as 4-byte Win32 BOOL values by default.
        /// </summary>
        private struct ExData
        {
            public bool IsValid;
            public bool IsExpired;
            public bool IsEvaluation;
            public bool IsUnlimited;
            public int EvaluationDays;
            public int ComputersAllowed;
            public int DaysPassed;
            public bool HasConnector;
            public bool HasW3CLogs;
            public bool HasSyslog;
            public bool HasReportPack;
            public bool HasPCI;
        }

        private void InitializeResult(ref ExData data)
        {
            // Starts from a fresh struct, then sets the values a caller sees if the native call
            // fails: invalid, expired, evaluation, no features, and -1 for the three counts.
            data = new ExData();
            data.IsValid = false;
            data.IsExpired = true;
            data.IsEvaluation = true;
            data.IsUnlimited = false;

            data.EvaluationDays = -1;
            data.ComputersAllowed = -1;
            data.DaysPassed = -1;

            data.HasConnector = false;
            data.HasW3CLogs = false;
            data.HasSyslog = false;
            data.HasReportPack = false;
            data.HasPCI = false;
        }

        private void ValidateLicense(string key)
        {
            InitializeResult(ref exData);

            try
            {
                // Only the struct contents decide the outcome; the returned int is not read.
                ProcessDataEx(key, ref exData);

                if (exData.IsValid == false)
                {
                    // The fallback result goes into its own struct, so an unsuccessful old-library
                    // call does not overwrite what ProcessDataEx wrote.
                    ExData tempData = new ExData();  // try to validate with old dll
                    InitializeResult(ref tempData);
                    ProcessDataExOld(key, ref tempData);
                    if (tempData.IsValid == true)
                    {
                        // A key that is valid under the old library and has PCI is also granted
                        // all four other feature flags.
                        if (tempData.HasPCI == true)
                        {
                            tempData.HasReportPack = true;
                            tempData.HasSyslog = true;
                            tempData.HasW3CLogs = true;
                            tempData.HasConnector = true;
                        }
                        // The old-library result replaces exData only when it reports the key as
                        // valid.
                        exData = tempData;   // ok, it's valid with that dll
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stays -1 unless the native library writes a value.
        /// </summary>
        public int EvaluationDays
        {
            get { return exData.EvaluationDays; }
        }

        public bool IsExpired
        {
            get { return exData.IsExpired; }
        }

        public bool IsValid
        {
            get { return exData.IsValid; }
        }

        public bool IsEvaluation
        {
            get { return exData.IsEvaluation; }
        }

        public bool IsUnlimited
        {
            get { return exData.IsUnlimited; }
        }


        public int ComputersAllowed
        {
            get { return exData.ComputersAllowed; }
        }

        public int DaysPassed
        {
            get { return exData.DaysPassed; }
        }

        public bool HasConnector
        {
            get { return exData.HasConnector; }
        }

        public bool HasW3CLogs
        {
            get { return exData.HasW3CLogs; }
        }

        public bool HasSyslog
        {
            get { return exData.HasSyslog; }
        }

        public bool HasReportPack
        {
            get { return exData.HasReportPack; }
        }

        public bool HasPCI
        {
            get { return exData.HasPCI; }
        }

    }
}
