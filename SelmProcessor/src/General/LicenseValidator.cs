/*
 * Wraps a native licence routine. The constructor resets a result struct to pessimistic defaults,
 * passes the key and that struct by reference to ProcessDataEx, and the properties then read the
 * filled fields. InitializeEx calls the native Initialize only once the key has proven valid.
 * Several feature properties return true whatever the key says.
 */
using System.Runtime.InteropServices;

namespace General
{
	public class LicenseValidator
	{
		/// <summary>
		/// This struct is marshalled by reference to native code, so its field order and types must
		/// match the native layout. Bool fields cross as 4-byte Win32 BOOL by default, so
		/// reordering or retyping one field shifts every field after it.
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
		}

		private LicenseValidator.ExData exData;

		[DllImport("plmodlop.dll", EntryPoint="ProcessDataEx")]
		private static extern int ProcessDataEx ([MarshalAs(UnmanagedType.LPStr)] string p_strSerial, ref LicenseValidator.ExData exData);

		[DllImport("plmodlop.dll", EntryPoint="ProcessDataExOld")]
		private static extern int ProcessDataExOld ([MarshalAs(UnmanagedType.LPStr)] string p_strSerial, ref LicenseValidator.ExData exData);

		[DllImport("plmodlop.dll", EntryPoint="Initialize")]
		public static extern int Initialize ([MarshalAs(UnmanagedType.I4)] int dwevalperiod);

		[DllImport("plmodlop.dll", EntryPoint="Uninitialize")]
		public static extern void Uninitialize (int p_handle);

		public int InitializeEx()
		{
			// With an invalid or unreadable key nothing native is initialised, and 0 is returned.
			if (this.IsValid)
			{
				return LicenseValidator.Initialize(EvaluationDays);
			}
			return 0;
		}

		public LicenseValidator(string key)
		{
			ValidateLicense(key);
		}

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

		private void ValidateLicense(string key)
		{
			InitializeResult();

			// Any exception, such as a missing DLL, is swallowed, leaving the InitializeResult
			// defaults: invalid, expired, evaluation, and all counts at -1. The native return
			// value is not kept; results come only through the struct.
			try
			{
				ProcessDataEx(key, ref exData);
			}
			catch
			{	}			
		}

		public int EvaluationDays
		{
			get{return exData.EvaluationDays;}
		}

		public bool IsExpired
		{
			get{return exData.IsExpired;}
		}

		public bool IsValid
		{
			get{return exData.IsValid;}
		}

		public bool IsEvaluation
		{
			get{return exData.IsEvaluation;}
		}

		public bool IsUnlimited
		{
			get{return exData.IsUnlimited;}
		}

		public int ComputersAllowed
		{
			// Sums workstations and servers instead of reading the ComputersAllowed field. For
			// example, 10 + 5 gives 15, while the defaults give -1 + -1 = -2.
			get{return exData.WorkstationsAllowed + exData.ServersAllowed;}
		}

		public int WorkstationsAllowed
		{
			get{return exData.WorkstationsAllowed;}
		}

		public int ServersAllowed
		{
			get{return exData.ServersAllowed;}
		}

		public int DaysPassed
		{
			get{return exData.DaysPassed;}
		}

		public bool HasConnector
		{
			get{return exData.HasConnector;}
		}

		public bool HasW3CLogs
		{
			get{return true;}
		}

		public bool HasSyslog
		{
			get{return true;}
		}

		public bool HasSQLAudit
		{
			get{return true;}
		}

		public bool HasSNMPTraps
		{
			get{return true;}
		}

		public bool HasReportPack
		{
			get{return true;}
		}

		public bool HasPCI
		{
			get{return true;}
		}

		public bool HasNFR
		{
			get{return exData.HasNFR;}
		}

		public bool IsForReseller
		{
			get{return exData.IsForReseller;}			
		}

		public bool Is82Key
		{
			get{return exData.Is82Key;}
		}

	}
}
