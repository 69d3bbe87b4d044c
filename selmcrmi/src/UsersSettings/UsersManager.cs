using System;
using System.Collections.Generic;
using System.Globalization;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.UsersSettings
{
	/// <summary>
	/// Users and groups, kept as objects named for them under "ESM Settings.Authentication.Users"
	/// and "...Groups" (each object's Id is the user's or group's). Every change is saved at once.
	/// Names compare without case.
	/// </summary>
	public class UsersManager
	{
		private const string UsersPath = "ESM Settings.Authentication.Users";
		private const string GroupsPath = "ESM Settings.Authentication.Groups";

		/// <summary>
		/// Reads the store afresh and builds new objects. Changes to them are kept only through
		/// AddUser or UpdateUser.
		/// </summary>
		public List<User> GetUsers()
		{
			List<User> list = new List<User>();
			foreach (DObj o in ConfigMgr.LocObj(UsersPath).Objs.Values)
				list.Add(ReadUser(o));
			return list;
		}

		public List<Group> GetGroups()
		{
			List<Group> list = new List<Group>();
			foreach (DObj o in ConfigMgr.LocObj(GroupsPath).Objs.Values)
				list.Add(ReadGroup(o));
			return list;
		}

		public List<User> GetUsersByGroup(Guid groupId)
		{
			return GetUsers().FindAll(u => u.GroupsIds.Contains(groupId));
		}

		public User GetUserByName(string name)
		{
			// Case-insensitive. If names repeat, the first match in store order wins.
			return GetUsers().Find(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public User GetUserById(Guid id)
		{
			return GetUsers().Find(u => u.Id == id);
		}

		public Group GetGroupById(Guid id)
		{
			return GetGroups().Find(g => g.Id == id);
		}

		public Group GetGroupByName(string name)
		{
			return GetGroups().Find(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public void AddUser(User user)
		{
			Store(ConfigMgr.LocObj(UsersPath), user.Id, user.Name, o => WriteUser(o, user));
		}

		/// <summary>
		/// Store removes the object by id and recreates it under the current name. A rename
		/// therefore works, and every field is rewritten from this User.
		/// </summary>
		public void UpdateUser(User user)
		{
			AddUser(user);
		}

		public void AddGroup(Group group)
		{
			Store(ConfigMgr.LocObj(GroupsPath), group.Id, group.Name, o => WriteGroup(o, group));
		}

		public void UpdateGroup(Group group)
		{
			AddGroup(group);
		}

		public void DeleteUser(User user)
		{
			Remove(ConfigMgr.LocObj(UsersPath), user.Id);
			ConfigMgr.FlushSettings();
		}

		/// <summary>Removes the group and takes it out of its users.</summary>
		public void DeleteGroup(Group group)
		{
			// The group goes first. Then every user listing it is rewritten without it, and a
			// single flush follows.
			Remove(ConfigMgr.LocObj(GroupsPath), group.Id);
			foreach (DObj o in ConfigMgr.LocObj(UsersPath).Objs.Values)
			{
				User u = ReadUser(o);
				// List.Remove drops only the first occurrence of the id.
				if (u.GroupsIds.Remove(group.Id))
					WriteUser(o, u);
			}
			ConfigMgr.FlushSettings();
		}

		/// <summary>True when another user (not excludeId) has this name.</summary>
		public bool CheckIfUserExists(string name, Guid excludeId)
		{
			// When checking an edit, pass the edited user's own Id so its current name does not
			// count as taken.
			User u = GetUserByName(name);
			return u != null && u.Id != excludeId;
		}

		public bool CheckIfGroupExists(string name, Guid excludeId)
		{
			Group g = GetGroupByName(name);
			return g != null && g.Id != excludeId;
		}

		/// <summary>Puts the object of that id under its (possibly new) name and fills it.</summary>
		private static void Store(DObj parent, Guid id, string name, Action<DObj> write)
		{
			// Removing by id first keeps a renamed entry from leaving its old-named object behind.
			Remove(parent, id);
			DObj o = new DObj(name, id);
			parent.AddObj(o);
			write(o);
			ConfigMgr.FlushSettings();
		}

		private static void Remove(DObj parent, Guid id)
		{
			// The entries are copied because RemoveObj changes parent.Objs during the loop. Every
			// object with this id is removed.
			foreach (KeyValuePair<string, DObj> p in new List<KeyValuePair<string, DObj>>(parent.Objs))
			{
				if (p.Value.Id == id)
					parent.RemoveObj(p.Key);
			}
		}

		private static User ReadUser(DObj o)
		{
			User u = new User();
			u.Id = o.Id;
			u.Name = o.Name;
			u.Description = o["Description"] ?? "";
			u.EmailAddress = o["EmailAddress"] ?? "";
			u.MobileNumber = o["MobileNumber"] ?? "";
			u.NetworkMessage = o["NetworkMessage"] ?? "";
			u.Password = o["Password"] ?? "";
			u.Rights = ToInt(o["Rights"], 1);
			u.GroupsIds = new List<Guid>();
			foreach (string s in (o["GroupsIds"] ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				u.GroupsIds.Add(new Guid(s));
			u.WorkingHours = o["WorkingHours"] ?? "";
			// Only "1" is true, and a missing value is false.
			u.ReceivesDailyDigests = o["ReceivesDailyDigests"] == "1";
			DateTime t;
			// Only "HH:mm:ss" is accepted, for example "17:30:00". Anything else keeps the 08:00
			// default from the constructor.
			if (DateTime.TryParseExact(o["DailyDigestSendTime"] ?? "", "HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
				u.DailyDigestSendTime = new DateTime(1980, 1, 1, t.Hour, t.Minute, t.Second);
			u.SendEmailWorkingHours = o["SendEmailWorkingHours"] == "1";
			u.SendEmailNotWorkingHours = o["SendEmailNotWorkingHours"] == "1";
			u.SendSMSWorkingHours = o["SendSMSWorkingHours"] == "1";
			u.SendSMSNotWorkingHours = o["SendSMSNotWorkingHours"] == "1";
			u.NetSendWorkingHours = o["NetSendWorkingHours"] == "1";
			u.NetSendNotWorkingHours = o["NetSendNotWorkingHours"] == "1";
			return u;
		}

		private static void WriteUser(DObj o, User u)
		{
			o["Description"] = u.Description ?? "";
			o["EmailAddress"] = u.EmailAddress ?? "";
			o["MobileNumber"] = u.MobileNumber ?? "";
			o["NetworkMessage"] = u.NetworkMessage ?? "";
			o["Password"] = u.Password ?? "";
			o["Rights"] = u.Rights.ToString();
			o["GroupsIds"] = string.Join(",", u.GroupsIds.ConvertAll(g => g.ToString()).ToArray());
			o["WorkingHours"] = u.WorkingHours ?? "";
			o["ReceivesDailyDigests"] = u.ReceivesDailyDigests ? "1" : "0";
			// The same invariant "HH:mm:ss" form that ReadUser parses.
			o["DailyDigestSendTime"] = u.DailyDigestSendTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
			o["SendEmailWorkingHours"] = u.SendEmailWorkingHours ? "1" : "0";
			o["SendEmailNotWorkingHours"] = u.SendEmailNotWorkingHours ? "1" : "0";
			o["SendSMSWorkingHours"] = u.SendSMSWorkingHours ? "1" : "0";
			o["SendSMSNotWorkingHours"] = u.SendSMSNotWorkingHours ? "1" : "0";
			o["NetSendWorkingHours"] = u.NetSendWorkingHours ? "1" : "0";
			o["NetSendNotWorkingHours"] = u.NetSendNotWorkingHours ? "1" : "0";
		}

		private static Group ReadGroup(DObj o)
		{
			Group g = new Group();
			g.Id = o.Id;
			g.Name = o.Name;
			g.Description = o["Description"] ?? "";
			g.Rights = ToInt(o["Rights"], 1);
			return g;
		}

		private static void WriteGroup(DObj o, Group g)
		{
			o["Description"] = g.Description ?? "";
			o["Rights"] = g.Rights.ToString();
		}

		private static int ToInt(string s, int defaultValue)
		{
			int i;
			// Uses the current culture, unlike StoreUtil.GetInt.
			return int.TryParse(s, out i) ? i : defaultValue;
		}
	}
}
