using System.Collections.Generic;

namespace CommonUtils.Computers
{
	/// <summary>
	/// A domain or workgroup and the computers found in it.
	/// </summary>
	public class Domain
	{
		private string name = "";
		private List<Computer> computers = new List<Computer>();

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public List<Computer> Computers
		{
			get { return computers; }
		}
	}
}
