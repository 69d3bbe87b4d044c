namespace Computers.Wizards
{
	/// <summary>A user name and password the network scan tries on workgroup computers (credentials page).</summary>
	public class CredentialSet
	{
		public string Username;
		public string Password;

		/// <summary>What the credentials list box shows.</summary>
		public override string ToString()
		{
			return Username;
		}
	}
}
