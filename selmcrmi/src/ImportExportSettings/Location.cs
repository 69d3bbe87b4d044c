namespace selmcrmi.ImportExportSettings
{
	public class Location
	{
		/// <summary>
		/// Strings start as "", so a new Location saves and reads back as empty strings.
		/// </summary>
		public string LocationName = "";
		public string MachineName = "";
		public bool UseWinAuth;
		public string UserName = "";
		public string Password = "";
	}
}
