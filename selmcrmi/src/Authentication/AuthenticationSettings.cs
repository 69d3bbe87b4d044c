using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;
using selmcrmi.UsersSettings;

namespace selmcrmi.Authentication
{
	/// <summary>
	/// Console login settings, kept in "ESM Settings.Authentication". Authentication is off unless
	/// turned on. LoginUser checks a user of UsersManager and keeps its rights and id.
	/// </summary>
	public static class AuthenticationSettings
	{
		private const string ObjPath = "ESM Settings.Authentication";
		private static int rights = 7;
		private static Guid userId = Guid.Empty;

		private static DObj Obj
		{
			get { return ConfigMgr.LocObj(ObjPath); }
		}

		private static string Get(string key)
		{
			return Obj[key] ?? "";
		}

		private static void Set(string key, string value)
		{
			Obj[key] = value;
			ConfigMgr.FlushSettings();
		}

		public static bool AuthenticationEnabled
		{
			get { return Get("AuthenticationEnabled") == "1"; }
			set { Set("AuthenticationEnabled", value ? "1" : "0"); }
		}

		/// <summary>The user that command-line tools log in with when none is given.</summary>
		public static string DefaultUser
		{
			get { return Get("DefaultUser"); }
			set { Set("DefaultUser", value); }
		}

		public static string DefaultPass
		{
			get { return Get("DefaultPass"); }
			set { Set("DefaultPass", value); }
		}

		/// <summary>The account used to scan the network for computers.</summary>
		public static string AutoDiscoveryUser
		{
			get { return Get("AutoDiscoveryUser"); }
			set { Set("AutoDiscoveryUser", value); }
		}

		public static string AutoDiscoveryPass
		{
			get { return Get("AutoDiscoveryPass"); }
			set { Set("AutoDiscoveryPass", value); }
		}

		/// <summary>Rights of the last user logged in (the user's own bits and its groups'); 7 = all.</summary>
		public static int Rights
		{
			get { return rights; }
		}

		/// <summary>Id of the last user logged in.</summary>
		public static Guid UserId
		{
			get { return userId; }
		}

		/// <summary>True when the user exists and the password matches; the user's rights and id are kept.</summary>
		public static bool LoginUser(string user, string pass)
		{
			UsersManager manager = new UsersManager();
			User u = manager.GetUserByName(user);
			if (u == null || (u.Password ?? "") != (pass ?? ""))
				return false;
			int r = u.Rights;
			foreach (Guid g in u.GroupsIds)
			{
				Group group = manager.GetGroupById(g);
				if (group != null)
					r |= group.Rights;
			}
			rights = r;
			userId = u.Id;
			return true;
		}
	}
}
