using System;

namespace selmcrmi
{
	/// <summary>
	/// The licence key, kept in "General Settings.Licensing" (DataFolder\toolcfg_licensing.xml, the
	/// file that the service watches). An empty key is "EVALUATION", as General saves it.
	/// </summary>
	public class Licensing
	{
		private const string ObjPath = "General Settings.Licensing";
		private string licenseKey;

		public Licensing()
		{
			ConfigMgr.RefreshSettings();
			licenseKey = ConfigMgr.LocObj(ObjPath)["LicenseKey"];
			if (string.IsNullOrEmpty(licenseKey))
				licenseKey = "EVALUATION";
		}

		public string LicenseKey
		{
			get { return licenseKey; }
			set { licenseKey = value; }
		}

		/// <summary>Writes the key to the settings.</summary>
		public void SaveUpdates()
		{
			ConfigMgr.LocObj(ObjPath)["LicenseKey"] = licenseKey;
			ConfigMgr.FlushSettings();
		}
	}
}
