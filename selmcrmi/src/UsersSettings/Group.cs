using System;

namespace selmcrmi.UsersSettings
{
	/// <summary>A group of console users; Rights as in Authentication.Rights (7 = all).</summary>
	public class Group
	{
		public Group()
		{
			Id = Guid.NewGuid();
			Name = "";
			Description = "";
			Rights = 1;
		}

		public Guid Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public int Rights { get; set; }
	}
}
