using System;

namespace selmcrmi.Authentication
{
	/// <summary>Right masks that callers test a policy value against.</summary>
	public static class UserRights
	{
		public const int RIGHT_READ_WRITE = (int)(Rights.View | Rights.Modify);
	}
}
