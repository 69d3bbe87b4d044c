/*
 * Classifies the license key held by selmcrmi.Licensing through General.LicenseValidator and turns
 * that classification into operation and evaluation codes. It also builds buy-now or
 * extend-evaluation links and reports license state to a call-home endpoint through the native
 * AdvancedAutoCheck export. GetLicenseData is the entry point: GetOperationType and the
 * one-argument MakeRequest both work from its result. Nothing is cached, so every call builds new
 * Licensing, Branding and validator objects.
 */
using System;
using System.Runtime.InteropServices;

namespace Nagware
{
	public class StaticFunctions
	{
		/// <summary>
		/// Strings are marshalled as UTF-16 with the stdcall convention, and MakeRequest treats any
		/// negative return as failure.
		/// </summary>
		[DllImportAttribute("autocheck2.dll", EntryPoint="AdvancedAutoCheck", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int AdvancedAutoCheck([MarshalAs(UnmanagedType.LPWStr)] string URL, [MarshalAs(UnmanagedType.LPWStr)] string prodcode,[MarshalAs(UnmanagedType.LPWStr)] string key, int eval,[MarshalAs(UnmanagedType.LPWStr)] string langid, int checktype,[MarshalAs(UnmanagedType.LPWStr)] string value,[MarshalAs(UnmanagedType.LPWStr)] string installid, int evaldays, int timeout);

		public static LicenseData GetLicenseData()
		{
			LicenseData licData = new LicenseData();

			
			selmcrmi.Licensing lic = new selmcrmi.Licensing();
			General.LicenseValidator validator = new 
				General.LicenseValidator( lic.LicenseKey );

			// ComputersAllowed is workstations plus servers. When the native call fills neither,
			// both keep their -1 defaults, so NoIPs becomes -2.
			licData.NoIPs = validator.ComputersAllowed;

			// The branches are tested in order and the first match wins. A valid key that is
			// expired but not an evaluation matches none of them, so no flag is set and the day
			// counts stay as constructed.
			if (validator.IsValid && !validator.IsExpired && !validator.IsEvaluation)
			{
				licData.IsLicensed = true;
			}
			else if(validator.IsValid && String.Compare(lic.LicenseKey, "evaluation", true)==0 
				&& validator.IsEvaluation && !validator.IsExpired)
			{
				licData.IsShortEval = true;
				licData.DaysPassed = validator.DaysPassed;
				licData.EvaluationDays = validator.EvaluationDays;
			}
			else if(validator.IsValid && String.Compare(lic.LicenseKey, "evaluation", true)==0 
				&& validator.IsEvaluation && validator.IsExpired)
			{
				licData.IsShortEvalExp = true;
				licData.DaysPassed = validator.DaysPassed;
				licData.EvaluationDays = validator.EvaluationDays;
			}
			else if(validator.IsValid && String.Compare(lic.LicenseKey, "evaluation", true)!=0 
				&& validator.IsEvaluation && !validator.IsExpired && !validator.IsForReseller)
			{
				licData.IsEval = true;
				licData.DaysPassed = validator.DaysPassed;
				licData.EvaluationDays = validator.EvaluationDays;
			}
			else if(validator.IsValid && String.Compare(lic.LicenseKey, "evaluation", true)!=0 
				&& validator.IsEvaluation && validator.IsExpired && !validator.IsForReseller)
			{
				licData.IsEvalExp = true;
				licData.DaysPassed = validator.DaysPassed;
				licData.EvaluationDays = validator.EvaluationDays;
			}
			else if(validator.IsValid && validator.IsEvaluation && !validator.IsExpired && validator.IsForReseller)
			{
				licData.IsResell = true;
				licData.DaysPassed = validator.DaysPassed;
				licData.EvaluationDays = validator.EvaluationDays;
			}
			else if(validator.IsValid && validator.IsEvaluation && validator.IsExpired && validator.IsForReseller)
			{
				licData.IsResellExp = true;
				licData.DaysPassed = validator.DaysPassed;
				licData.EvaluationDays = validator.EvaluationDays;
			}
			else if(!validator.IsValid)
			{
				licData.IsInvalid = true;
			}

			return licData;
		}

		/// <summary>
		/// Returns 0 when no flag matches, for example for a licensed key. IsFullEval and
		/// IsFullEvalExp are read here but are never set by GetLicenseData.
		/// </summary>
		public static int GetOperationType(LicenseData licData)
		{
			int iOpType = 0;

			if(licData.IsShortEval)
			{
				iOpType = (int)OperationType.CheckShortTrial;
			}
			else if(licData.IsEval || licData.IsFullEval)
			{
				iOpType = (int)OperationType.CheckTrial;
			}
			else if(licData.IsShortEvalExp)
			{
				iOpType = (int)OperationType.CheckShortTrialExpired;
			}
			else if(licData.IsEvalExp || licData.IsFullEvalExp)
			{
				iOpType = (int)OperationType.CheckTrialExpired;
			}
			else if(licData.IsResell)
			{
				iOpType = (int)OperationType.CheckResell;
			}
			else if(licData.IsResellExp)
			{
				iOpType = (int)OperationType.CheckResellExpired;
			}
			else if(licData.IsInvalid)
			{
				iOpType = (int)OperationType.CheckInvalid;
			}

			return iOpType;
		}

		public static string CreateURL(bool IsExtend)
		{
			string strUrl = NSESMSettings.NSAdvancedSettings.NSAdvancedRequests.O_AdvancedRequests.Link_BuyNow;
			string strInstallId = selmcrmi.Config.InstallationGuid;
			string strProdCode = NSESMSettings.NSAdvancedSettings.NSAdvancedRequests.O_AdvancedRequests.ProductAcronym;
			// Takes the first two characters of the IETF tag and uppercases them, so "en-US"
			// becomes "EN".
			string strLang = System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag.Substring(0, 2).ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			string strProdVer = "";
			selmcrmi.Branding objBranding = new selmcrmi.Branding();

			strProdVer = objBranding.GetProperty("ProductMajorVer");
			// A missing ProductMajorVer property is sent as "NA" so the formatted link never has
			// an empty version.
			if (strProdVer == null)
			{
				strProdVer = "NA";
			}
			string strSourceUrl = "";
			if (IsExtend)
			{
				// Both link templates receive base URL, source tag, install id, product code,
				// language and version as arguments 0 to 5. Only the buy-now link also receives
				// the license key as argument 6.
				strSourceUrl = String.Format(Nagware.Properties.Resources.ExtendEvalLink,
					strUrl, "exteval", strInstallId, strProdCode, strLang, strProdVer);
			}
			else
			{
				selmcrmi.Licensing objLicensing = new selmcrmi.Licensing();
				strSourceUrl = String.Format(Nagware.Properties.Resources.BuyNowLink,
					strUrl, "shop", strInstallId, strProdCode, strLang, strProdVer, objLicensing.LicenseKey);
			}

			return strSourceUrl;
		}

		public static bool MakeRequest(int checktype)
		{	
			LicenseData licData = StaticFunctions.GetLicenseData();
			// Licensed and invalid keys keep evalType 0 and daysPassed -1.
			int iEvalType = 0;
			int iDaysPassed = -1;
			//Evaluation , evaluation expired, Reseller Evaluation or FEval Expired
			if(licData.IsEval || licData.IsShortEval || licData.IsResell)
			{
				iEvalType = (int)NagwareDLL.EvalType.EVALUATION;
				iDaysPassed = licData.DaysPassed;
			}
			else if (licData.IsEvalExp || licData.IsResellExp || 
				licData.IsShortEvalExp)
			{
				iEvalType = (int)NagwareDLL.EvalType.EVALUATION_EXPIRED;
				iDaysPassed = licData.DaysPassed;
			}
			// No old license is passed, because that argument is used only for UPGRADE checks.
			return MakeRequest(checktype, iEvalType, iDaysPassed, "");
		}
		
		//Making the request.
		public static bool MakeRequest(int checkType, int evalType, int dayPassed, string oldLicense)
		{
			bool enabled = NSESMSettings.NSAdvancedSettings.NSAdvancedRequests.O_AdvancedRequests.Enabled;
	
			// When call-home requests are disabled, the method returns false without touching the
			// native library.
			if (enabled == true )
			{
				selmcrmi.Branding branding = new selmcrmi.Branding();
				string signature = branding.GetProperty("ProductSignature");

				selmcrmi.Licensing licensing = new selmcrmi.Licensing();
				string licenseKey = licensing.LicenseKey;

				selmcrmi.GlobalConfig gconf = new selmcrmi.GlobalConfig();
				string langId = gconf.LanguageId;
				string buildNumber = gconf.BuildNumber;
				string installId = selmcrmi.Config.InstallationGuid;  

				int returnVal = 0;
				// For upgrade checks, the slot that normally carries the build number carries the
				// old license instead.
				if(checkType == (int)NagwareDLL.CheckType.UPGRADE)
				{
					buildNumber = oldLicense;
				}
				
				// The final argument, 10, is passed as the timeout parameter.
				returnVal = AdvancedAutoCheck(
				NSESMSettings.NSAdvancedSettings.NSAdvancedRequests.O_AdvancedRequests.Link_CallHome,
				signature,
				licenseKey, evalType,
				langId,checkType, buildNumber,
				installId,dayPassed,10);				
				
				// trace the return value
				if (returnVal < 0) 
				{
					LANDETROLog.LogWarning("AdvancedAutoCheck failed . Error code: "+ returnVal.ToString());
					return false;
				}
				else
				{
					return true;
				}						
				
			}
			return false;
		}
		
	}
}
