/*
 * Wraps a native license library: the constructor resets a result record to "no license" defaults,
 * then passes the key and that record by reference to the native check, and every property reads
 * the record afterwards. Any exception from the native call is swallowed, so the caller sees the
 * defaults instead. InitializeEx starts the native evaluation period only when the key proved
 * valid.
 */
using System.Runtime.InteropServices;

namespace General
{
	public class LicenseValidator
	{
		/// <summary>
		/// Passed by reference to native code, so the field order and types of ExData set the
		/// layout the library writes into.
		/// </summary>
		private ExData exData;

		[DllImport("plmodlop.dll")]
		private static extern int ProcessDataEx([MarshalAs(UnmanagedType.LPStr)]	string p_strSerial, ref ExData exData);
		[DllImport("plmodlop.dll")]
		private static extern int ProcessDataExOld([MarshalAs(UnmanagedType.LPStr)]	string p_strSerial, ref ExData exData);

		[DllImport("plmodlop.dll")]
		public static extern int Initialize([MarshalAs(UnmanagedType.I4)]int dwevalperiod);
		
		[DllImport("plmodlop.dll")]
		public static extern void Uninitialize(int p_handle);

        /// <summary>
        /// Returns 0 without touching native code for an invalid key; otherwise returns whatever
        /// Initialize gives for the stored evaluation days.
        /// </summary>
        public int InitializeEx()
		{
			if (IsValid)
				return LicenseValidator.Initialize(this.EvaluationDays);
			else
				return 0;
        }

		public LicenseValidator( string key )
		{
            ValidateLicense(key);
		}
        /// <summary>
        /// Defaults read as invalid, expired and evaluation, with -1 for every count, so a failed
        /// native call leaves a record that grants nothing.
        /// </summary>
        private void InitializeResult()
		{
			exData = new ExData();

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
		/// The reset must come first so the native call writes over known values; the native return
		/// code is ignored.
		/// </summary>
		private void ValidateLicense( string key )
		{
			this.InitializeResult();

			try
			{
                ProcessDataEx(key, ref exData);
			}
			catch ( System.Exception )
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
		/// Computed rather than read, so the stored ComputersAllowed field is not used here.
		/// Defaults give -1 + -1 = -2; 5 workstations and 2 servers give 7.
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
		/// This and the following feature flags up to HasPCI return true for every key, whatever
		/// the native result holds.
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
		}
	}
}
