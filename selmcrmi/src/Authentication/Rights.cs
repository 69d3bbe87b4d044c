using System;

namespace selmcrmi.Authentication
{
	/// <summary>Right bits of a user or group: 1 view, 2 modify, 4 delete; 7 = all.</summary>
	[Flags]
	public enum Rights
	{
		None = 0,
		View = 1,
		Modify = 2,
		Delete = 4,
		All = 7
	}
}
