namespace CommonUtils.Computers
{
	/// <summary>
	/// A computer of a domain or workgroup.
	/// </summary>
	public class Computer
	{
		private string name = "";

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
	}
}
