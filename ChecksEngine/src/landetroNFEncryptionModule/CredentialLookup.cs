using selmcrmi.ComputersSettings;

namespace landetroNFEncryptionModule
{
	/// <summary>
	/// The product's credential lookup (its C++/CLI module has no source; written in C#).
	/// </summary>
	public class CredentialLookup
	{
		/// <summary>
		/// The account stored for the computer: its own when it does not inherit credentials, else
		/// its group's. False when the computer is unknown or no user name is stored.
		/// </summary>
		public static bool GetESMCredentials(string computer, ref string userName, ref string password)
		{
			ComputersManager manager = new ComputersManager();
			ComputerInfo info = manager.GetComputerByName(computer);
			if (info == null)
				return false;
			if (info.InheritCredentials)
			{
				ComputerGroupInfo group = manager.GetGroup(info.GroupId);
				if (group == null)
					return false;
				userName = group.UserName ?? "";
				password = group.Password ?? "";
			}
			else
			{
				userName = info.UserName ?? "";
				password = info.Password ?? "";
			}
			return userName.Length > 0;
		}
	}
}
