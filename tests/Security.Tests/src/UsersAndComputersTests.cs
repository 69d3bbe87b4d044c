using System;
using System.Collections.Generic;
using selmcrmi;
using selmcrmi.ComputersSettings;
using selmcrmi.UsersSettings;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// Users, groups and computers as the console's pages keep them (ConfigGroups DGroupProperties, ConfigUsers DUserProperties
	/// and UsersPage, Computers DComputerProperties, General LicensingPage), each run in its own installed copy.
	/// </summary>
	public class UsersAndComputersRunner : MarshalByRefObject
	{
		private static User NewUser(UsersManager users, string name, int rights)
		{
			User u = new User();
			u.Name = name;
			u.Password = "pw-" + name;
			u.Rights = rights;
			users.AddUser(u);
			return u;
		}

		/// <summary>ConfigUsers/ConfigGroups ValidateData: a name taken by another user or group is refused, one's own name (its id excluded) is not; case does not count.</summary>
		public string DuplicateNames()
		{
			UsersManager users = new UsersManager();
			User alice = NewUser(users, "alice", 1);
			Group ops = new Group();
			ops.Name = "Operators";
			users.AddGroup(ops);
			return string.Format("{0} {1} {2} {3} {4} {5}",
				users.CheckIfUserExists("ALICE", Guid.Empty), users.CheckIfUserExists("alice", alice.Id),
				users.CheckIfUserExists("bob", Guid.Empty),
				users.CheckIfGroupExists("operators", Guid.Empty), users.CheckIfGroupExists("Operators", ops.Id),
				users.CheckIfGroupExists("alice", Guid.Empty));
		}

		/// <summary>
		/// A user put in a group from the group's side (ConfigGroups DGroupProperties_SaveData) is seen from the user's
		/// side (ConfigUsers DUserProperties reads GroupsIds) and the reverse, after the settings are read back from disk;
		/// taking the user out from the group's side leaves no membership on either side.
		/// </summary>
		public string MembershipBothWays()
		{
			UsersManager users = new UsersManager();
			User bob = NewUser(users, "bob", 1);
			User carol = NewUser(users, "carol", 1);

			// ConfigGroups: new group, reloaded by name, member added to the user's GroupsIds, group saved.
			Group g = new Group();
			g.Name = "Night shift";
			users.AddGroup(g);
			g = users.GetGroupByName(g.Name);
			User b = users.GetUserById(bob.Id);
			b.GroupsIds.Add(g.Id);
			users.UpdateUser(b);
			g.Rights = 7;
			users.UpdateGroup(g);

			// ConfigUsers: the group picked on the user's Groups tab.
			User c = users.GetUserById(carol.Id);
			c.GroupsIds.Clear();
			c.GroupsIds.Add(g.Id);
			users.UpdateUser(c);

			ConfigMgr.RefreshSettings();
			users = new UsersManager();
			List<string> members = users.GetUsersByGroup(g.Id).ConvertAll(u => u.Name);
			members.Sort();
			string seen = string.Join(",", members.ToArray()) + " " + users.GetUserById(bob.Id).GroupsIds.Contains(g.Id)
				+ " " + users.GetGroupById(g.Id).Rights;

			// ConfigGroups: bob left out of the edited member list.
			foreach (User u in users.GetUsersByGroup(g.Id))
			{
				if (u.Id == bob.Id)
				{
					u.GroupsIds.Remove(g.Id);
					users.UpdateUser(u);
				}
			}
			ConfigMgr.RefreshSettings();
			users = new UsersManager();
			return seen + " " + users.GetUsersByGroup(g.Id).Count + " " + users.GetUserById(bob.Id).GroupsIds.Count;
		}

		/// <summary>ConfigGroups GroupsPage DeleteGroup: the group goes and no user keeps it in its GroupsIds.</summary>
		public string DeletingGroupClearsMembership()
		{
			UsersManager users = new UsersManager();
			Group g = new Group();
			g.Name = "Temp";
			users.AddGroup(g);
			Group keep = new Group();
			keep.Name = "Keep";
			users.AddGroup(keep);
			User dave = new User();
			dave.Name = "dave";
			dave.GroupsIds.Add(g.Id);
			dave.GroupsIds.Add(keep.Id);
			users.AddUser(dave);

			users.DeleteGroup(users.GetGroupById(g.Id));
			ConfigMgr.RefreshSettings();
			users = new UsersManager();
			User d = users.GetUserById(dave.Id);
			return string.Format("{0} {1} {2} {3}", users.GetGroupById(g.Id) == null, users.GetGroupByName("Temp") == null,
				d.GroupsIds.Count, d.GroupsIds.Contains(keep.Id));
		}

		/// <summary>
		/// ConfigUsers UsersPage GetUserRights / the login: a user's rights are its own bits and its groups'; a read-only
		/// user is an administrator (7) through an admin group and read-only again when the group is deleted.
		/// The login keeps the user's id (UsersPage.CanRemoveUser warns before deleting that user).
		/// </summary>
		public string RightsThroughGroups()
		{
			UsersManager users = new UsersManager();
			Group admins = new Group();
			admins.Name = "Admins";
			admins.Rights = 7;
			users.AddGroup(admins);
			User erin = NewUser(users, "erin", 1);
			erin.GroupsIds.Add(admins.Id);
			users.UpdateUser(erin);

			bool first = selmcrmi.Authentication.AuthenticationSettings.LoginUser("erin", "pw-erin");
			int withGroup = selmcrmi.Authentication.AuthenticationSettings.Rights;
			bool sameId = selmcrmi.Authentication.AuthenticationSettings.UserId == erin.Id;
			users.DeleteGroup(admins);
			selmcrmi.Authentication.AuthenticationSettings.LoginUser("erin", "pw-erin");
			return string.Format("{0} {1} {2} {3}", first, withGroup, sameId, selmcrmi.Authentication.AuthenticationSettings.Rights);
		}

		/// <summary>ConfigUsers UsersPage RemoveUser: the deleted user is gone after a reload; renaming (DUserProperties) keeps one entry under the new name.</summary>
		public string RenameAndDelete()
		{
			UsersManager users = new UsersManager();
			int before = users.GetUsers().Count;
			User frank = NewUser(users, "frank", 1);
			NewUser(users, "grace", 1);
			frank.Name = "franklin";
			users.UpdateUser(frank);
			int afterRename = users.GetUsers().Count;
			bool oldName = users.GetUserByName("frank") != null;

			users.DeleteUser(users.GetUserByName("grace"));
			ConfigMgr.RefreshSettings();
			users = new UsersManager();
			return string.Format("{0} {1} {2} {3} {4}", afterRename - before, oldName, users.GetUserById(frank.Id).Name,
				users.GetUserByName("grace") == null, users.GetUsers().Count - before);
		}

		private static ComputerGroupInfo NewGroup(ComputersManager computers, string name, bool isServer)
		{
			ComputerGroupInfo g = new ComputerGroupInfo();
			g.Name = name;
			g.IsServer = isServer;
			computers.UpdateGroup(g);
			return g;
		}

		private static ComputerInfo NewComputer(ComputersManager computers, string name, Guid groupId)
		{
			ComputerInfo c = new ComputerInfo();
			c.Name = name;
			c.GroupId = groupId;
			computers.AddComputer(c);
			return c;
		}

		/// <summary>
		/// General/SelmProcessor licence counts: a computer is a server by its group's flag while it inherits, by its own when
		/// it does not; changing the group's flag (Computers group properties) moves its inheriting computers.
		/// </summary>
		public string ServerFlagInheritance()
		{
			ComputersManager computers = new ComputersManager();
			int servers0 = ComputerTypes.ServersCount, wks0 = ComputerTypes.WorkstationsCount;
			ComputerGroupInfo srv = NewGroup(computers, "Test servers", true);
			ComputerGroupInfo wks = NewGroup(computers, "Test workstations", false);
			NewComputer(computers, "SRV1", srv.Id);
			ComputerInfo own = NewComputer(computers, "SRV2", srv.Id);
			own.InheritIsServer = false;
			own.IsServer = false;
			computers.UpdateComputer(own);
			ComputerInfo wsOwnServer = NewComputer(computers, "WS1", wks.Id);
			wsOwnServer.InheritIsServer = false;
			wsOwnServer.IsServer = true;
			computers.UpdateComputer(wsOwnServer);
			NewComputer(computers, "WS2", wks.Id);
			string first = (ComputerTypes.ServersCount - servers0) + "/" + (ComputerTypes.WorkstationsCount - wks0);

			ComputerGroupInfo w = computers.GetGroup(wks.Id);
			w.IsServer = true;
			computers.UpdateGroup(w);
			ConfigMgr.RefreshSettings();
			return first + " " + (ComputerTypes.ServersCount - servers0) + "/" + (ComputerTypes.WorkstationsCount - wks0);
		}

		/// <summary>
		/// Computers DComputerProperties: edits of a computer are kept under its id, and a computer moved to another
		/// group is in that group only; a renamed group keeps its computers.
		/// </summary>
		public string EditMoveAndRename()
		{
			ComputersManager computers = new ComputersManager();
			ComputerGroupInfo a = NewGroup(computers, "Group A", false);
			ComputerGroupInfo b = NewGroup(computers, "Group B", false);
			ComputerInfo c = NewComputer(computers, "HOST1", a.Id);
			int all = computers.GetAllComputers().Count;

			ComputerInfo edit = computers.GetComputerByName("host1");
			edit.InheritCredentials = false;
			edit.UserName = "CORP\\scan";
			edit.WindowsEventsInheritSettings = false;
			edit.Enabled = false;
			edit.GroupId = b.Id;
			computers.UpdateComputer(edit);

			ComputerGroupInfo renamed = computers.GetGroup(b.Id);
			renamed.Name = "Group B2";
			computers.UpdateGroup(renamed);
			ConfigMgr.RefreshSettings();
			computers = new ComputersManager();
			ComputerInfo back = computers.GetComputerByName("HOST1");
			return string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8}", computers.GetAllComputers().Count - all,
				computers.GetComputers(a.Id).Count, computers.GetComputers(b.Id).Count, back.Id == c.Id, back.GroupId == b.Id,
				back.InheritCredentials + "|" + back.UserName, back.WindowsEventsInheritSettings, back.Enabled,
				computers.GetGroupByName("Group B") == null ? computers.GetGroup(b.Id).Name : "old name kept");
		}

		/// <summary>
		/// General LicensingPage / SelmProcessor: the machines the service disabled (value "1" under the machine's id in the
		/// service state) are counted and shown as not licensed; the others are not.
		/// </summary>
		public string DisabledCount()
		{
			ComputersManager computers = new ComputersManager();
			ComputerGroupInfo g = NewGroup(computers, "Licensed test", true);
			ComputerInfo c1 = NewComputer(computers, "LIC1", g.Id);
			ComputerInfo c2 = NewComputer(computers, "LIC2", g.Id);
			ComputerInfo c3 = NewComputer(computers, "LIC3", g.Id);
			int before = selmcrmi.ServiceState.ComputersInfo.DisabledMachinesCount;
			selmcrmi.ESMSettings.Data.DObj state = ConfigMgr.LocObj("Service State.DisabledComputers");
			state[c1.Id.ToString()] = "1";
			state[c2.Id.ToString()] = "1";
			state[c3.Id.ToString()] = "0";
			ConfigMgr.FlushSettings();
			ConfigMgr.RefreshSettings();
			return string.Format("{0} {1} {2} {3} {4}", before, selmcrmi.ServiceState.ComputersInfo.DisabledMachinesCount,
				selmcrmi.ServiceState.ComputersInfo.GetIsDisabled(c1.Id), selmcrmi.ServiceState.ComputersInfo.GetIsDisabled(c3.Id),
				ComputerTypes.ServersCount - selmcrmi.ServiceState.ComputersInfo.DisabledMachinesCount);
		}

		/// <summary>Computers NewComputerWizard without a valid key: the licensed count its limit message shows is 0, not the validator's -2.</summary>
		public string LicensedComputersWithoutKey()
		{
			Type wizard = Type.GetType("Computers.NewComputerWizard, Computers", true);
			object w = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(wizard);
			return wizard.GetMethod("GetLicensedComputersCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(w, null).ToString();
		}
	}

	public class UsersAndComputersTests
	{
		private static string Run(Func<UsersAndComputersRunner, string> test)
		{
			using (InstalledDomain installed = new InstalledDomain())
				return test(installed.Create<UsersAndComputersRunner>());
		}

		[Fact]
		public void NameTakenByAnotherIsRefusedOwnNameIsNot()
		{
			Assert.Equal("True False False True False False", Run(r => r.DuplicateNames()));
		}

		[Fact]
		public void GroupMembershipIsSeenFromBothSides()
		{
			Assert.Equal("bob,carol True 7 1 0", Run(r => r.MembershipBothWays()));
		}

		[Fact]
		public void DeletedGroupIsTakenOutOfItsUsers()
		{
			Assert.Equal("True True 1 True", Run(r => r.DeletingGroupClearsMembership()));
		}

		[Fact]
		public void RightsComeFromTheUserAndItsGroups()
		{
			Assert.Equal("True 7 True 1", Run(r => r.RightsThroughGroups()));
		}

		[Fact]
		public void RenamedUserKeepsOneEntryAndDeletedUserIsGone()
		{
			Assert.Equal("2 False franklin True 1", Run(r => r.RenameAndDelete()));
		}

		[Fact]
		public void ComputerIsServerByItsGroupWhileItInherits()
		{
			Assert.Equal("2/2 3/1", Run(r => r.ServerFlagInheritance()));
		}

		[Fact]
		public void EditedComputerMovesToItsNewGroupAndRenamedGroupKeepsIt()
		{
			Assert.Equal("0 0 1 True True False|CORP\\scan False False Group B2", Run(r => r.EditMoveAndRename()));
		}

		[Fact]
		public void OnlyMachinesMarkedDisabledAreCounted()
		{
			Assert.Equal("0 2 True False 1", Run(r => r.DisabledCount()));
		}

		[Fact]
		public void ComputerWizardShowsNoNegativeLicenceCount()
		{
			Assert.Equal("0", Run(r => r.LicensedComputersWithoutKey()));
		}
	}
}
