using System;
using System.Runtime.InteropServices;

namespace General
{
	/// <summary>
	/// Code for doing the actual license validation.
	/// All of the other code calls into this, and
	/// this code does validate the license key.
	/// </summary>
	public class LicenseValidator
	{
		/// <summary>
		/// The native call fills this struct by reference. Field order and types must stay in step
		/// with its layout, so fields are never reordered or inserted.
		/// </summary>
		private struct ExData
		{
			public bool	IsValid;
			public bool	IsExpired;
			public bool	IsEvaluation;
			public bool IsUnlimited;
			public bool IsForReseller;
			public int	EvaluationDays;
			public int	ComputersAllowed;
			public int	ServersAllowed;
			public int	WorkstationsAllowed;
			public int	DaysPassed;
			public bool	HasConnector;
			public bool	HasNFR;
			public bool	Is82Key;
		}

		[DllImport("plmodlop.dll")]
		private static extern int ProcessDataEx([MarshalAs (UnmanagedType.LPStr)]string p_strSerial, ref ExData exData);
		[DllImport("plmodlop.dll")]
		private static extern int ProcessDataExOld([MarshalAs (UnmanagedType.LPStr)]string p_strSerial, ref ExData exData);
	
		private ExData exData;

		[DllImport("plmodlop.dll")]
		public static extern int Initialize([MarshalAs(UnmanagedType.I4)]Int32 dwevalperiod);
		[DllImport("plmodlop.dll")]
		public static extern void Uninitialize(int p_handle);

		/// <summary>
		/// Calls the License Checking Dll - Evaluation specific
		/// </summary>
		public int InitializeEx()
		{
			// Initializes evaluation tracking with this key's trial length only when the key is
			// valid. Otherwise it returns 0 without calling into the native library.
			if (IsValid)
			{
				
				return Initialize(EvaluationDays);
			}
			return 0;
		}

        /// <summary>
        /// Construct the object with a license key.
        /// </summary>
        /// <param name="key"></param>
		public LicenseValidator(string key)
		{
			ValidateLicense(key);
		}

		/// <summary>
		/// Set the result struct to know values instead of
		/// random ones.
		/// </summary>
		private void InitializeResult()
		{
			// The defaults take the restrictive side: invalid, expired and evaluation, with counts
			// and days at -1. Whatever the native call does not set keeps these values.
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
		/// Validate the license in one place.
		/// </summary>
		/// <param name="key"></param>
		private void ValidateLicense(string key)
		{
			// Make sure the struct has base values before
			// validating.
			InitializeResult();
			try
			{
					// The native return value is not read. If the call throws, the exception is
					// swallowed and the defaults from InitializeResult stay, so the key reads as
					// invalid.
					ProcessDataEx(key, ref exData);
			}
			catch
			{
				
			}
		}

		// The following properties return information gained from
		// processing the input key.
		
		/// <summary>
		/// How long this key is valid for, if it is an evaluation.
		/// </summary>
		public int EvaluationDays
		{
			get
			{
				return exData.EvaluationDays;
			}
		}
		/// <summary>
		/// A boolean representing if the key is expired or not.
		/// </summary>
		public bool IsExpired
		{
			get
			{
				return exData.IsExpired;
			}
		}
		/// <summary>
		/// A boolean representing if the key is valid or not.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return exData.IsValid;
			}
		}
		/// <summary>
		/// Is this an evaluation, or is it a licensed version?
		/// </summary>
		public bool IsEvaluation
		{
			get
			{
				return exData.IsEvaluation;
			}
		}
		/// <summary>
		/// How many computers this key allows.
		/// </summary>
		public int ComputersAllowed
		{
			// This is derived rather than read from the struct. For example, 20 workstations and 2
			// servers give 22.
			get
			{
				return exData.WorkstationsAllowed + exData.ServersAllowed;
			}
		}

		/// <summary>
		/// How many workstations this key allows.
		/// </summary>
		public int WorkstationsAllowed
		{
			get
			{
				return exData.WorkstationsAllowed;
			}
		}

		
		/// <summary>
		/// How many servers this key allows.
		/// </summary>
		public int ServersAllowed
		{
			get
			{
				return exData.ServersAllowed;
			}
		}
		/// <summary>
		/// How many days have passed since the key was created.
		/// </summary>
		public int DaysPassed
		{
			get
			{
				return exData.DaysPassed;
			}
		}
		/// <summary>
		/// If this key has connector linkage input into the column.
		/// </summary>
		public bool HasConnector
		{
			get
			{
				return exData.HasConnector;				
			}
		}
		/// <summary>
		/// If this key has the W3C log records input into the column
		/// </summary>
		public bool HasW3CLogs
		{
			// This and the following feature getters return true for every key, whatever the key
			// contains.
			get
			{
				return true;				
			}
		}
		/// <summary>
		/// If this key has the Syslog records input into the column
		/// </summary>
		public bool HasSyslog
		{
			get
			{
				return true;				
			}
		}
		/// <summary>
		/// If this key has the SQL Audit records input into the column
		/// </summary>
		public bool HasSQLAudit
		{
			get
			{
				return true;				
			}
		}
		/// <summary>
		/// If this key has the SNMP Traps records input into the column
		/// </summary>
		public bool HasSNMPTraps
		{
			get
			{
				return true;				
			}
		}
		/// <summary>
		/// If this key has the Report Pack - records input into the column
		/// </summary>
		public bool HasReportPack
		{
			get
			{
				return true;				
			}
		}
		/// <summary>
		/// If this key has the PCI - records input into the column
		/// </summary>
		public bool HasPCI
		{
			get
			{
				return true;				
			}
		}

		/// <summary>
		/// If this key allows NFR.
		/// </summary>
		public bool HasNFR
		{
			get
			{
				return exData.HasNFR;
			}
		}

		/// <summary>
		/// If this key is an Unlimited Key - i.e. it allows for unlmited searches
		/// </summary>
		public bool IsUnlimited
		{
			get
			{
				return exData.IsUnlimited;
			}
		}

		/// <summary>
		/// If this key is a reseller key.
		/// </summary>
		public bool IsForReseller
		{
			get
			{
				return exData.IsForReseller;
			}
		}
		/// <summary>
		/// If this key is an 82 key.
		/// </summary>
		public bool Is82Key
		{
			get
			{
				return exData.Is82Key;
			}
		}
	}
}
