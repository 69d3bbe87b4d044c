/*
 * Each class pairs a numeric product id, held in a static field, with an enum of bit values for
 * that product's options. The ids run from 0 to 46, one per class, and every flags enum gives
 * evaluation the lowest bit, 1. Flag values are powers of two, so they combine with bitwise OR and
 * are tested with AND. A few classes add an edition enum whose members are plain ordinals, not
 * bits. Nothing here reads or checks a key; these types only give names to numbers.
 */
using General;
namespace landetro.keys.products
{	
	/// <summary>
	/// The constructor does nothing, and the useful members are static or nested, so they are
	/// reached through the type name and an instance carries no state.
	/// </summary>
	public class msec7
	{
		public msec7()
		{
		}

		/// <summary>
		/// productid is a writable static field rather than a constant, so an assignment anywhere
		/// would change the id every reader in the process sees.
		/// </summary>
		public static int productid = 0;

		/// <summary>
		/// flags is a plain int enum without the Flags attribute. A combined value such as
		/// evaluation | aveng_bitdefender = 1 | 32 = 33 therefore prints as 33 from ToString, not
		/// as member names. Test a single bit with (value &amp; (int)flags.aveng_bitdefender) != 0.
		/// </summary>
		public enum flags : int 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256
		}
	}

	/// <summary>
	/// This class uses the same bit layout as msec7, member for member; only productid differs, 1
	/// instead of 0, so the id alone tells the two apart.
	/// </summary>
	public class msec7gway
	{
		public msec7gway()
		{
		}

		public static int productid = 1;
		public enum flags : int 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256
		}
	}


	/// <summary>
	/// This class repeats the msec7 bit layout again, distinguished only by productid 2.
	/// </summary>
	public class dsec5
	{
		public dsec5()
		{
		}

		public static int productid = 2;
		public enum flags : int 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256
		}
	}


	/// <summary>
	/// Besides evaluation only bit 2 is defined, so a value of 3 means both evaluation and
	/// freeversion_nfr are set and any higher bit has no name.
	/// </summary>
	public class mess7
	{
		public mess7()
		{
		}

		public static int productid = 3;
		public enum flags : int 
		{
			evaluation = 1,
			freeversion_nfr = 2
		}
	}

	public class mess8
	{
		public mess8()
		{
		}

		public static int productid = 4;
		public enum flags : int 
		{
			evaluation = 1,
			freeversion_nfr = 2
		}
	}

	/// <summary>
	/// This enum extends the msec7 layout with bits 512 through 4096. The lower nine bits keep
	/// their msec7 meanings, so masking with 0x1FF (511) reads the same features from either enum.
	/// </summary>
	public class msec8
	{
		public msec8()
		{
		}

		public static int productid = 5;
		public enum flags : int 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256,
			gfieng_sed = 512,
			gfieng_trojan = 1024,
			aveng_kaspersky = 2048,
			aveng_secondaryver = 4096
		}
	}

	public class msec8gway
	{
		public msec8gway()
		{
		}

		public static int productid = 6;
		public enum flags : int 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256,
			gfieng_sed = 512,
			gfieng_trojan = 1024,
			aveng_kaspersky = 2048,
			aveng_secondaryver = 4096
		}
	}

	/// <summary>
	/// Here bit 2 is ocrmodule, whereas in the msec classes it is oneyearfreeavupdates. A bit value
	/// has meaning only together with the class whose productid it belongs to.
	/// </summary>
	public class fmk_exch
	{
		public fmk_exch()
		{
		}

		public static int productid = 7;
		public enum flags : int 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32
		}
	}

	public class fmk_netw
	{
		public fmk_netw()
		{
		}

		public static int productid = 8;
		public enum flags : int 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32
		}
	}


	/// <summary>
	/// This layout matches msec8 up to aveng_kaspersky = 2048 but lacks aveng_secondaryver, so bit
	/// 4096 has no name here.
	/// </summary>
	public class dsec6
	{
		public dsec6()
		{
		}

		public static int productid = 9;
		public enum flags : int 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avevaluation = 4,
			avupdatecontract = 8,
			aveng_norman = 16,
			aveng_bitdefender = 32,
			aveng_mcafee = 64,
			gfieng_emailexploit = 128,
			gfieng_emailthreat = 256,
			gfieng_sed = 512,
			gfieng_trojan = 1024,
			aveng_kaspersky = 2048
		}
	}

	public class mess9
	{
		public mess9()
		{
		}

		public static int productid = 10;
		public enum flags : int 
		{
			evaluation = 1,
			freeversion_nfr = 2
		}
	}

	public class lanselm5
	{
		public lanselm5()
		{
		}

		public static int productid = 11;
		public enum flags : int 
		{
			evaluation = 1,
			enterpriseconnector = 2
		}
	}

	public class LanSecurityService5
	{
		public LanSecurityService5()
		{
		}

		public static int productid = 12;
		public enum flags : int 
		{
			evaluation = 1
		}
	}


	/// <summary>
	/// Bits 2 and 4 are independent; a value of 6 sets serviceedition and sitelicense together
	/// without evaluation.
	/// </summary>
	public class netsrvmon5
	{
		public netsrvmon5()
		{
		}

		public static int productid = 13;
		public enum flags : int 
		{
			evaluation = 1,
			serviceedition = 2,
			sitelicense = 4
		}
	}

	public class mess10
	{
		public mess10()
		{
		}

		public static int productid = 14;
		public enum flags : int 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8
		}
	}

	public class ReportManagerCore2
	{
		public ReportManagerCore2()
		{
		}

		public static int productid = 15;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class DocumentManager12
	{
		public DocumentManager12()
		{
		}

		public static int productid = 16;
		public enum flags : int 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32,
			sr140 = 64,
			reporter = 128
		}
	}

	/// <summary>
	/// The bits are not contiguous: 2 is followed by 128, 256, 512 and 4096. aveng_kaspersky sits
	/// at 4096 here, while msec8 puts it at 2048.
	/// </summary>
	public class webmon3
	{
		public webmon3()
		{
		}

		public static int productid = 17;
		public enum flags : int 
		{
			evaluation = 1,
			webcatdb = 2,
			oneyearfreeavupdates = 128,
			avupdatecontract = 256,
			aveng_bitdefender = 512,
			aveng_kaspersky = 4096
		}
	}

	public class WebLogServer2
	{
		public WebLogServer2()
		{
		}

		public static int productid = 18;
		public enum flags : int 
		{
			evaluation = 1
		}
		/// <summary>
		/// edition holds ordinals 0 to 2, not bits, so it is compared with == rather than masked;
		/// enterprise | consultant would give 3, which names no member.
		/// </summary>
		public enum edition : int 
		{
			professional = 0,
			consultant = 1,
			enterprise = 2
		}
	}

	public class NetworkServiceMonitor6
	{
		public NetworkServiceMonitor6()
		{
		}

		public static int productid = 19;
		public enum flags : int 
		{
			evaluation = 1
		}
		public enum edition : int 
		{
			professional = 0,
			consultant = 1,
			enterprise = 2
		}
	}

	public class mailarch2
	{
		public mailarch2()
		{
		}

		public static int productid = 20;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class LanSecurityService6
	{
		public LanSecurityService6()
		{
		}

		public static int productid = 21;
		public enum flags : int 
		{
			evaluation = 1
		}
		public enum edition : int 
		{
			professional = 0,
			consultant = 1,
			enterprise = 2
		}
	}

	public class mess11
	{
		public mess11()
		{
		}

		public static int productid = 22;
		public enum flags : int 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8
		}
	}

	/// <summary>
	/// The antivirus bits are renumbered compactly: aveng_kaspersky is 64 against 2048 in msec8,
	/// and avevaluation is gone, so an msec8 value cannot be read through this enum unchanged.
	/// </summary>
	public class msec9
	{
		public msec9()
		{
		}

		public static int productid = 23;
		public enum flags : int 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avupdatecontract = 4,
			aveng_norman = 8,
			aveng_bitdefender = 16,
			aveng_mcafee = 32,
			aveng_kaspersky = 64
		}
	}

	public class mailarch3
	{
		public mailarch3()
		{
		}

		public static int productid = 24;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class mess12
	{
		public mess12()
		{
		}

		public static int productid = 25;
		public enum flags : int 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8
		}
	}

	public class LanSecurityService7
	{
		public LanSecurityService7()
		{
		}

		public static int productid = 26;
		/// <summary>
		/// Bit 2 is left undefined here; reporter starts at 4.
		/// </summary>
		public enum flags : int 
		{
			evaluation = 1
			,reporter = 4
		}
		public enum edition : int 
		{
			professional = 0,
			consultant = 1,
			enterprise = 2
		}
	}

	public class NetworkServiceMonitor7
	{
		public NetworkServiceMonitor7()
		{
		}

		public static int productid = 27;
		public enum flags : int 
		{
			evaluation = 1
		}
		public enum edition : int 
		{
			professional = 0,
			consultant = 1,
			enterprise = 2
		}
	}

	public class EventSuite3
	{
		public EventSuite3()
		{
		}

		public static int productid = 28;
		public enum flags : int
		{
			evaluation = 1,
			reporter = 2
		}
		/// <summary>
		/// Unlike the other edition enums, enterprise is 0 and there is no professional, so the
		/// same ordinal names different editions across products.
		/// </summary>
		public enum edition : int 
		{
			enterprise = 0,
			consultant = 1
		}
	}

	public class msec10
	{
		public msec10()
		{
		}

		public static int productid = 29;
		/// <summary>
		/// Bits 256 through 2048 are undefined; avgspecialoffer, freeavg and reporter resume at
		/// 4096, 8192 and 16384.
		/// </summary>
		public enum flags : int 
		{
			evaluation = 1,
			oneyearfreeavupdates = 2,
			avupdatecontract = 4,
			aveng_norman = 8,
			aveng_bitdefender = 16,
			aveng_mcafee = 32,
			aveng_kaspersky = 64,
			aveng_avg = 128,
			avgspecialoffer = 4096,
			freeavg = 8192,
			reporter = 16384
		}
	}

	/// <summary>
	/// DocumentManager400, 410, 411 and 500 share this one-bit layout and differ only in productid,
	/// 30 to 33.
	/// </summary>
	public class DocumentManager400
	{
		public DocumentManager400()
		{
		}

		public static int productid = 30;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class DocumentManager410
	{
		public DocumentManager410()
		{
		}

		public static int productid = 31;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class DocumentManager411
	{
		public DocumentManager411()
		{
		}

		public static int productid = 32;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class DocumentManager500
	{
		public DocumentManager500()
		{
		}

		public static int productid = 33;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class logmon7
	{
		public logmon7()
		{
		}

		public static int productid = 34;
		/// <summary>
		/// reportpack1 is 0x00020000, that is 131072 or bit 17, leaving a wide gap above
		/// syslog_logs = 128.
		/// </summary>
		public enum flags : int 
		{
			evaluation = 1,
			entconn		= 2,
			evt_activity_track = 4,
			w3c_logs = 32,
			syslog_logs = 128,
			reportpack1 = 0x00020000
		}
	}

	public class mailarch4
	{
		public mailarch4()
		{
		}

		public static int productid = 35;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class LanSecurityService8
	{
		public LanSecurityService8()
		{
		}

		public static int productid = 36;
		public enum flags : int 
		{
			evaluation = 1,
			reporter = 4,
			evalfull = 8,
			vulnemanagement = 16,
			patchmanagement = 32,
			/// <summary>
			/// pcisuite is 0x80 = 128 here, while the logmon classes put pcisuite at 0x00400000;
			/// the same name does not fix the same bit.
			/// </summary>
			pcisuite = 0x00000080,
			periodkey = 256
		}
		public enum edition : int 
		{
			professional = 0,
			consultant = 1,
			enterprise = 2
		}
	}

	public class logmon7_1
	{
		public logmon7_1()
		{
		}

		public static int productid = 37;
		public enum flags : int 
		{
			evaluation = 1,
			entconn		= 2,
			evt_activity_track = 4,
			w3c_logs = 32,
			syslog_logs = 128,
			reportpack1 = 0x00020000,
			pcisuite = 0x00400000
		}
	}

	public class logmon8
	{
		public logmon8()
		{
		}

		public static int productid = 38;
		/// <summary>
		/// This enum adds sql_audit = 256 and snmp_traps = 512 to the logmon7_1 bits and keeps
		/// every other member at the same value.
		/// </summary>
		public enum flags : int 
		{
			evaluation = 1,
			entconn		= 2,
			evt_activity_track = 4,
			w3c_logs = 32,
			syslog_logs = 128,
			sql_audit = 256,
			snmp_traps = 512,
			reportpack1 = 0x00020000,
			pcisuite = 0x00400000
		}
	}

	public class DocumentManager14
	{
		public DocumentManager14()
		{
		}

		public static int productid = 39;
		public enum flags : int 
		{
			evaluation = 1,
			ocrmodule = 2,
			footertext = 4,
			textapi = 8,
			hpds = 16,
			sap = 32,
			sr140 = 64,
			reporter = 128
		}
	}

	public class wmon4
	{
		public wmon4()
		{
		}

		public static int productid = 40;
		/// <summary>
		/// aveng_kaspersky moves again, to 32, bit 8 is aveng_bitdefender, and reporter jumps to
		/// 256 with 64 and 128 unnamed.
		/// </summary>
		public enum flags : int 
		{
			evaluation = 1,
			webfiltering = 2,
			websecurity = 4,
			aveng_bitdefender = 8,
			aveng_norman = 16,
			aveng_kaspersky = 32,
			reporter = 256
		}
	}

	public class mailarch5
	{
		public mailarch5()
		{
		}

		public static int productid = 41;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class EventSuite4
	{
		public EventSuite4()
		{
		}

		public static int productid = 42;
		public enum flags : int 
		{
			evaluation = 1,
			reporter = 2
		}
		public enum edition : int 
		{
			enterprise = 0,
			consultant = 1
		}
	}

	public class mailarch6
	{
		public mailarch6()
		{
		}

		public static int productid = 43;
		public enum flags : int 
		{
			evaluation = 1
		}
	}

	public class mess14
	{
		public mess14()
		{
		}

		public static int productid = 44;
		/// <summary>
		/// Bit 16 is skipped: after antispamcontract = 8 come oneyearap = 32 and apcontract = 64.
		/// </summary>
		public enum flags : int 
		{
			evaluation = 1,
			freeversion_nfr = 2,
			oneyearantispam = 4,
			antispamcontract = 8,
			oneyearap = 32,
			apcontract = 64
		}
	}

	public class LanSecurityService9
	{
		public LanSecurityService9()
		{
		}

		public static int productid = 45;
		public enum flags : int 
		{
			evaluation = 1,
			reporter = 4,
			evalfull = 8,
			vulnemanagement = 16,
			patchmanagement = 32,
			pcisuite = 0x00000080,
			periodkey = 256
		}
		public enum edition : int 
		{
			professional = 0,
			consultant = 1,
			enterprise = 2
		}
	}

	public class logmon8_2
	{
		public logmon8_2()
		{
		}

		public static int productid = 46;
		/// <summary>
		/// This enum drops w3c_logs, syslog_logs, sql_audit, snmp_traps and reportpack1 and names
		/// bit 16 as wks, a bit logmon8 leaves unnamed; pcisuite keeps its logmon value 0x00400000.
		/// </summary>
		public enum flags : int 
		{
			evaluation = 1,
			entconn		= 2,
			evt_activity_track = 4,
			wks = 16,
			pcisuite = 0x00400000
		}
	}
}
