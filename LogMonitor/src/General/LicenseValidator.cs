using System.Runtime.InteropServices;

namespace General
{
	/// <summary>
	/// Validates the license key
	/// </summary>
	public class LicenseValidator
	{
        // structure passed back in the ProcessDataEx function
        struct ExData
        {
            /// <summary>
            /// Field order and types must match the native struct layout, since it is passed by
            /// ref. Each bool marshals as a 4-byte Win32 BOOL by default.
            /// </summary>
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
        }

        /// <summary>
        /// The key is marshalled as an ANSI string, so characters outside the current code page do
        /// not reach the native code unchanged.
        /// </summary>
        [DllImport("plmodlop.dll", CharSet=CharSet.Ansi)]
        private static extern int ProcessDataEx( [MarshalAs(UnmanagedType.LPStr)] string p_strSerial, ref ExData exData);

        [DllImport("plmodlop.dll", CharSet=CharSet.Ansi)]
        private static extern int ProcessDataExOld( [MarshalAs(UnmanagedType.LPStr)] string p_strSerial, ref ExData exData);

		[DllImport("plmodlop.dll", CharSet=CharSet.Ansi)]
        public static extern int Initialize([MarshalAs(UnmanagedType.I4)] int dwEvalPeriod);

		[DllImport("plmodlop.dll", CharSet=CharSet.Ansi)]
		public static extern void Uninitialize (int p_Handle);

		/// <summary>
		/// Call the initialize function so that the evaluation store is updated
		/// </summary>
        public int InitializeEx ()
		{
			// we should only use the evaluation key if we have a valid license
			if (IsValid)
				return Initialize(EvaluationDays);

			// No native call is made, so the evaluation store is left untouched.
			return 0;
		}

		/// <summary>
		/// Creates the validator and validates the given key
		/// </summary>
		public LicenseValidator(string key)
		{
			// The key is checked once, here. Every property reports this snapshot, and the key
			// cannot be changed afterwards.
			ValidateLicense (key);
		}

		private void InitializeResult ()
		{
            // Starting from a fresh struct means nothing from an earlier key survives into this
            // result.
            exData = new ExData();
            exData.IsValid = false;

			// by marking the license as expired by default we do not have to do extra checks in case of any exception that arises during validation
            exData.IsExpired = true;
            exData.IsEvaluation = true;
            exData.IsUnlimited = false;
            exData.IsForReseller = false;

            // -1 marks a count the native call did not fill in.
            exData.EvaluationDays = -1;
            exData.ComputersAllowed = -1;
            exData.ServersAllowed = -1;
            exData.WorkstationsAllowed = -1;
            exData.DaysPassed = -1;
            exData.HasConnector = false;
            exData.HasNFR = false;
            exData.Is82Key = false;
		}

		private void ValidateLicense (string key)
		{
            // initialize
            InitializeResult();

			// validate 
			try
			{
				// Only the fields written into exData are read afterwards. The int result is
				// discarded. Any exception, such as a missing DLL or entry point, leaves the
				// defaults from InitializeResult in place.
				ProcessDataEx (key, ref exData);
			}
			catch { }
		}

        private ExData exData;

		/// <summary>
		/// Number of evaluation days left if this is an evaluation copy
		/// </summary>
		public int EvaluationDays
		{
			get { return exData.EvaluationDays; }
		}

		/// <summary>
		/// called to determine if we are dealing with an expired license
		/// </summary>
		public bool IsExpired
		{
			get { return exData.IsExpired; }
		}

		/// <summary>
		/// called to determine if this is a valid license key
		/// </summary>
		public bool IsValid
		{
			get { return exData.IsValid; }
		}

		/// <summary>
		/// called to determine if this is an evaluation license key
		/// </summary>
		public bool IsEvaluation
		{
			get { return exData.IsEvaluation; }
		}

		/// <summary>
		/// gets a value indicating if this is the unlimited edition
		/// </summary>
		public bool IsUnlimited
		{
			get { return exData.IsUnlimited; }
		}

		/// <summary>
		/// Total number of computers allowed
		/// </summary>
		public int ComputersAllowed
		{
            // This is the sum of the two per-type counts, e.g. 10 workstations + 2 servers gives
            // 12. The native ComputersAllowed field is not used.
            get { return exData.WorkstationsAllowed + exData.ServersAllowed; }
		}

        public int WorkstationsAllowed
        {
            get { return exData.WorkstationsAllowed; }
        }

        public int ServersAllowed
        {
            get { return exData.ServersAllowed; }
        }

		/// <summary>
		/// called to date the number of days that have passed since the license was activated
		/// </summary>
		public int DaysPassed
		{
			get { return exData.DaysPassed; }
		}

		/// <summary>
		/// gets a value indicating whether the license has allowed access to the connector
		/// </summary>
		public bool HasConnector
		{
			get { return exData.HasConnector; }
		}

		/// <summary>
		/// gets a value indicating whether the license has allowed access to the w3c logs module
		/// </summary>
		public bool HasW3CLogs
		{
			// These module flags report access regardless of the key's contents.
			get { return true; }
		}

		/// <summary>
		/// gets a value indicating whether the license has allowed access to the Syslog module
		/// </summary>
		public bool HasSyslog
		{
			get { return true; }
		}

		/// <summary>
		/// gets a value indicating whether the license has allowed access to the sqlaudit module
		/// </summary>
		public bool HasSQLAudit
		{
			get { return true; }
		}

		/// <summary>
		/// gets a value indicating whether the license has allowed access to the snmp traps module
		/// </summary>
		public bool HasSNMPTraps
		{
			get { return true; }
		}

		/// <summary>
		/// gets a value indicating whether the license has allowed access to the ReportPack module
		/// </summary>
		public bool HasReportPack
		{
			get { return true; }
        }

        /// <summary>
        /// gets a value indicating whether the license has allowed access to the PCI module
        /// </summary>
        public bool HasPCI
        {
            get { return true; }
        }

        public bool HasNFR
        {
            get { return exData.HasNFR; }
        }

        public bool IsForReseller
        {
            get { return exData.IsForReseller; }
        }

        public bool Is82Key
        {
            get { return exData.Is82Key; }
        }
	}
}
