using System.Runtime.InteropServices;
using Logger;

namespace General
{
    /// <summary>
    /// Reads licence details for a key through the native library, once, in the constructor. If the
    /// native call throws, the pessimistic defaults stay.
    /// </summary>
    public class LicenseValidator
    {
        private ExData exData;

        /// <summary>
        /// Passed by ref to native code, so the field order and types must match the native
        /// structure. A bool field marshals as a 4-byte Win32 BOOL by default.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ExData
        {
            /// <summary>
            /// Flag is key valid
            /// </summary>
            public bool IsValid;
            /// <summary>
            /// Flag has key expired ?
            /// </summary>
            public bool IsExpired;
            /// <summary>
            /// Flag is evaluation
            /// </summary>
            public bool IsEvaluation;
            /// <summary>
            /// Flag unlimited
            /// </summary>
            public bool IsUnlimited;
            /// <summary>
            /// Flag is for reseller
            /// </summary>
            public bool IsForReseller;
            /// <summary>
            /// Number of days
            /// </summary>
            public int EvaluationDays;
            /// <summary>
            /// Number of computers allowed
            /// </summary>
            public int ComputersAllowed;
            /// <summary>
            /// Number of servers allowed
            /// </summary>
            public int ServersAllowed;
            /// <summary>
            /// Number of workstations allowed
            /// </summary>
            public int WorkstationsAllowed;
            /// <summary>
            /// Number days passed
            /// </summary>
            public int DaysPassed;
            /// <summary>
            /// Has Connector
            /// </summary>
            public bool HasConnector;
            /// <summary>
            /// Flag if key NFR license
            /// </summary>
            public bool HasNFR;
            /// <summary>
            /// Flag if key is 8.2 license
            /// </summary>
            public bool Is82Key;
        }

        /// <summary>
        /// The int result is not read. Only the fields written into exData are used.
        /// </summary>
        [DllImport("plmodlop.dll", EntryPoint = "ProcessDataEx")]
        private static extern int ProcessDataEx(
            [MarshalAs(UnmanagedType.LPStr)]
            string p_strSerial, ref ExData exData);

        [DllImport("plmodlop.dll", EntryPoint = "ProcessDataExOld")]
        private static extern int ProcessDataExOld(
            [MarshalAs(UnmanagedType.LPStr)]
            string p_strSerial, ref ExData exData);

        /// <summary>
        /// Initializes DLL.
        /// </summary>
        /// <param name="dwevalperiod">Evaluation period</param>
        /// <returns>Application handle</returns>
        [DllImport("plmodlop.dll", EntryPoint = "Initialize")]
        public static extern int Initialize([MarshalAs(UnmanagedType.I4)] int dwevalperiod);

        /// <summary>
        /// Uninitializes the DLL.
        /// </summary>
        /// <param name="p_handle">Application handle.</param>
        [DllImport("plmodlop.dll", EntryPoint = "Uninitialize")]
        public static extern void Uninitialize(int p_handle);

        /// <summary>
        /// This method calls the DLL's initialize method
        /// </summary>
        /// <returns>The DLLs return value</returns>
        public int InitializeEx()
        {
            // With an invalid key, the native Initialize is never called and 0 is returned instead
            // of a handle.
            if (this.IsValid)
                return Initialize(this.EvaluationDays);
            return 0;
        }

        public LicenseValidator(string key)
        {
            ValidateLicense(key);
        }

        /// <summary>
        /// Initializes data structure
        /// </summary>
        private void InitializeResult()
        {
            // Defaults describe an invalid, expired evaluation key with -1 counts. These are the
            // values callers see when the native call fails or leaves fields unset.
            exData = new ExData
                {
                    IsValid = false,
                    IsExpired = true,
                    IsEvaluation = true,
                    IsUnlimited = false,
                    IsForReseller = false,
                    EvaluationDays = -1,
                    ComputersAllowed = -1,
                    ServersAllowed = -1,
                    WorkstationsAllowed = -1,
                    DaysPassed = -1,
                    HasConnector = false,
                    HasNFR = false,
                    Is82Key = false
                };
        }

        /// <summary>
        /// Validates license
        /// </summary>
        /// <param name="key">License serial number</param>
        /// <remarks> Validates license by calling a native dll</remarks>
        private void ValidateLicense(string key)
        {
            // Resetting first means a native failure can't leave values from any earlier call.
            InitializeResult();
            try
            {
                ProcessDataEx(key, ref exData);
            }
            catch
            {
                // Any exception from the native call is swallowed, including a missing DLL or
                // entry point. The object then keeps the defaults from InitializeResult.
                return;
            }
        }

        /// <summary>
        /// Gets numebr of evaluation days contained in key.
        /// </summary>
        public int EvaluationDays
        {
            get { return exData.EvaluationDays; }
        }

        /// <summary>
        /// Gets wether the key has expired
        /// </summary>
        public bool IsExpired
        {
            get { return exData.IsExpired; }
        }

        /// <summary>
        /// Gets wether the key is valid or invalid
        /// </summary>
        public bool IsValid {
            get { return exData.IsValid; }
        }


        /// <summary>
        /// Gets wether the key is Evaluation or not
        /// </summary>
        public bool IsEvaluation
        {
            get { return exData.IsEvaluation; }
        }

        /// <summary>
        /// Gets a value indicating if unlimited number of computers is allowed
        /// </summary>
        public bool IsUnlimited
        {
            get { return exData.IsUnlimited; }
        }

        /// <summary>
        /// Gets number of computers allowed
        /// </summary>
        public int ComputersAllowed
        {
            // This is derived from the workstation and server counts, not from the native
            // ComputersAllowed field. With the defaults, -1 + -1 gives -2.
            get { return exData.WorkstationsAllowed + exData.ServersAllowed; }
        }

        /// <summary>
        /// Gets number of workstations allowed
        /// </summary>
        public int WorkstationsAllowed
        {
            get { return exData.WorkstationsAllowed; }
        }

        /// <summary>
        /// Gets number of servers allowed
        /// </summary>
        public int ServersAllowed
        {
            get { return exData.ServersAllowed; }
        }

        /// <summary>
        /// Gets number of days passed since the registration
        /// </summary>
        public int DaysPassed
        {
            get { return exData.DaysPassed; }
        }

        /// <summary>
        /// Gets a value indicating if key has connector
        /// </summary>
        public bool HasConnector
        {
            get { return exData.HasConnector; }
        }

        /// <summary>
        /// Gets a value indicating if key has w3c logs
        /// </summary>
        public bool HasW3CLogs
        {
            // Returns true whatever the key holds, as do the other feature flags below that don't
            // read exData.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating if key has syslog agent
        /// </summary>
        public bool HasSyslog
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating if key has sql audit agent
        /// </summary>
        public bool HasSQLAudit
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating if key has snmp traps
        /// </summary>
        public bool HasSNMPTraps
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating if key has report pack
        /// </summary>
        public bool HasReportPack
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating if key has PCI
        /// </summary>
        public bool HasPCI
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating if key is NFR or not
        /// </summary>
        public bool HasNFR
        {
            get { return exData.HasNFR; }
        }

        /// <summary>
        /// Gets a value indicating if key is for reseller or not
        /// </summary>
        public bool IsForReseller
        {
            get { return exData.IsForReseller; }
        }

        /// <summary>
        /// Gets a value indicating if key is 8.2 license
        /// </summary>
        public bool Is82Key
        {
            get { return exData.Is82Key; }
        }
    }
}
