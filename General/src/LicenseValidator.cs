/*
 * Wraps a native license check. The constructor passes the key to ProcessDataEx in plmodlop.dll,
 * which fills an ExData record, and the read-only properties expose that record. Defaults are
 * written first, so if the native call throws, the instance reports an invalid, expired evaluation
 * key with every count at -1. Several feature properties return true for any key, and InitializeEx
 * forwards the evaluation period to the native Initialize only for a valid key.
 */
using System;
using System.Runtime.InteropServices;


namespace General
{
    public class LicenseValidator
    {
        /// <summary>
        /// Of the native functions, only this one is called in this class; it receives exData by
        /// reference.
        /// </summary>
        [DllImport("plmodlop.dll", EntryPoint = "ProcessDataEx")]
        private static extern int ProcessDataEx([MarshalAs(UnmanagedType.LPStr)]string p_strSerial, ref ExData exData);

        [DllImport("plmodlop.dll", EntryPoint = "ProcessDataExOld")]
        private static extern int ProcessDataExOld([MarshalAs(UnmanagedType.LPStr)]string p_strSerial, ref ExData exData);

        [DllImport("plmodlop.dll", EntryPoint = "Initialize")]
        public static extern int Initialize([MarshalAs(UnmanagedType.I4)]Int32 dwevalperiod);

        [DllImport("plmodlop.dll", EntryPoint = "Uninitialize")]
        public static extern void Uninitialize(Int32 p_handle);

        /// <summary>
        /// Returns 0 without calling native code for an invalid key; otherwise it returns the
        /// native Initialize result for the evaluation period.
        /// </summary>
        public int InitializeEx()
        {
            if (IsValid)
                return Initialize(EvaluationDays);
            return 0;
        }


        /// <summary>
        /// Passed by reference to native code, so field order and types must match the layout the
        /// library expects; bool fields use the default 4-byte interop form.
        /// </summary>
        private struct ExData
        {
            public bool IsValid;
            public bool IsExpired;
            public bool IsEvaluation;
            public bool IsUnlimited;

            public bool IsForReseller;

            public int EvaluationDays;
            public int ComputersAllowed;
            public int ServersAllowed;
            public int WorkstationsAllowed;

            public int DaysPassed;

            public bool HasConnector;
            public bool HasNFR;
            public bool Is82Key;
        };

        private ExData exData;

        public LicenseValidator(string key)
		{
            ValidateLicense(key);
		}

        /// <summary>
        /// Resets to pessimistic values: not valid, expired, evaluation, and -1 for every count, so
        /// a failed native call leaves a key that the dialog treats as invalid.
        /// </summary>
        void InitializeResult()
        {
            exData = default(ExData);
            exData.IsValid = false;
            exData.IsExpired = true;
            exData.IsEvaluation = true;
            exData.IsUnlimited = false;

            exData.IsForReseller = false;

            exData.EvaluationDays = -1;
            exData.ComputersAllowed = -1;
            exData.ServersAllowed = -1;
            exData.WorkstationsAllowed = -1;

            exData.DaysPassed = -1;
            exData.HasConnector = false;
            exData.HasNFR = false;

            exData.Is82Key = false;
        }

        /// <summary>
        /// Exceptions from the native call, such as a missing DLL or entry point, are swallowed,
        /// and the defaults set just before remain.
        /// </summary>
        void ValidateLicense(string key)
        {
            InitializeResult();
            try
            {
                ProcessDataEx(key, ref exData);
            }
            catch
            {
            }
        }


        public int EvaluationDays
        {
            get
            {
                return exData.EvaluationDays;
            }
        }

        public bool IsExpired
        {
            get
            {
                return exData.IsExpired;
            }
        }

        public bool IsValid
        {
            get
            {
                return exData.IsValid;
            }
        }

        public bool IsEvaluation
        {
            get 
            {
                return exData.IsEvaluation;
            }
        }

        public bool IsUnlimited
        {
            get
            {
                return exData.IsUnlimited;
            }
        }

        /// <summary>
        /// Sum of both allowances; for example, 10 workstations and 2 servers give 12, and the
        /// defaults give -2.
        /// </summary>
        public int ComputersAllowed
        {
            get
            {
                return exData.WorkstationsAllowed + exData.ServersAllowed;
            }
        }

        public int WorkstationsAllowed
        {
            get
            {
                return exData.WorkstationsAllowed;
            }
        }

        public int ServersAllowed
        {
            get
            {
                return exData.ServersAllowed;
            }
        }

        public int DaysPassed
        {
            get
            {
                return exData.DaysPassed;
            }
        }

        public bool HasConnector
        {
            get
            {
                return exData.HasConnector;
            }
        }

        /// <summary>
        /// This flag and the five after it return true whatever the key or the validation result.
        /// </summary>
        public bool HasW3CLogs
        {
            get
            {
                return true;
            }
        }

        public bool HasSyslog
        {
            get
            {
                return true;
            }
        }

        public bool HasSQLAudit
        {
            get
            {
                return true;
            }
        }

        public bool HasSNMPTraps
        {
            get
            {
                return true;
            }
        }

        public bool HasReportPack
        {
            get
            {
                return true;
            }
        }

        public bool HasPCI
        {
            get
            {
                return true;
            }
        }

        public bool HasNFR
        {
            get
            {
                return exData.HasNFR;
            }
        }

        public bool IsForReseller
        {
            get
            {
                return exData.IsForReseller;
            }
        }

        public bool Is82Key
        {
            get
            {
                return exData.Is82Key;
            }
        }
    }
}
