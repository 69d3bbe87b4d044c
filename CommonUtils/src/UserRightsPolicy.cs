using System;
using System.Collections.Generic;

namespace CommonUtils
{
	/// <summary>
	/// Rights of the logged-in user, one value per feature key ("Options.Users",
	/// "EventsBrowser.Windows" ...). The value is a bit mask: 1 view, 2 modify, 4 delete
	/// (7 = all rights). A key that was never set has no rights (0).
	/// </summary>
	public class UserRightsPolicy
	{
		/// <summary>
		/// Bits of a right value.
		/// </summary>
		public class RightPolicy
		{
			public const int View = 1;
			public const int Modify = 2;
		}

		[Flags]
		public enum RightFlag
		{
			Chg = 2
		}

		public enum PolicyValues : uint
		{
			READ_DELETE_INSERT = 7
		}

		private Dictionary<string, int> rights = new Dictionary<string, int>();
		private Guid userId = Guid.Empty;

		public UserRightsPolicy()
		{
		}

		/// <summary>
		/// Id of the logged-in user; Guid.Empty when authentication is off.
		/// </summary>
		public Guid UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public void SetRightPolicy(string key, selmcrmi.Authentication.Rights value)
		{
			rights[key] = (int)value;
		}

		public int GetRightPolicy(string key)
		{
			int value;
			if (rights.TryGetValue(key, out value))
				return value;
			return 0;
		}
	}
}
