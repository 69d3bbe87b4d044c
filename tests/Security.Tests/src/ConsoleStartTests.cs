using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

namespace Security.Tests
{
	/// <summary>Runs in an installed copy of the program folder (its own settings).</summary>
	public class ConsoleStartRunner : MarshalByRefObject
	{
		/// <summary>Wrong password refused, right one accepted with the user's rights and id (LogMonitor DUserLogin).</summary>
		public string Login()
		{
			selmcrmi.UsersSettings.UsersManager users = new selmcrmi.UsersSettings.UsersManager();
			selmcrmi.UsersSettings.User u = new selmcrmi.UsersSettings.User();
			u.Name = "operator";
			u.Password = "s3cret";
			u.Rights = 3;
			users.AddUser(u);
			bool wrong = selmcrmi.Authentication.AuthenticationSettings.LoginUser("operator", "wrong");
			bool unknown = selmcrmi.Authentication.AuthenticationSettings.LoginUser("nobody", "s3cret");
			// Only the user name's case differs from the stored name, and the login is accepted.
			bool right = selmcrmi.Authentication.AuthenticationSettings.LoginUser("OPERATOR", "s3cret");
			// Expected "False False True 3 True": two refusals, then success with rights 3 and the
			// new user's id.
			return string.Format("{0} {1} {2} {3} {4}", wrong, unknown, right,
				selmcrmi.Authentication.AuthenticationSettings.Rights, selmcrmi.Authentication.AuthenticationSettings.UserId == u.Id);
		}

		/// <summary>Without plmodlop.dll every key reads invalid (Nagware StaticFunctions).</summary>
		public string Licence()
		{
			// With the licence module absent, both the nag data and the stored key read invalid
			// and expired.
			Nagware.LicenseData data = Nagware.StaticFunctions.GetLicenseData();
			General.LicenseValidator v = new General.LicenseValidator(new selmcrmi.Licensing().LicenseKey);
			return string.Format("{0} {1} {2} {3} {4}", data.IsLicensed, data.IsInvalid,
				Nagware.StaticFunctions.GetOperationType(data), v.IsValid, v.IsExpired);
		}
	}

	public class ConsoleStartTests
	{
		[Fact]
		public void LoginRefusesWrongPasswordAndAcceptsRightOne()
		{
			using (InstalledDomain installed = new InstalledDomain())
				Assert.Equal("False False True 3 True", installed.Create<ConsoleStartRunner>().Login());
		}

		[Fact]
		public void EveryKeyReadsInvalidWithoutTheLicenceModule()
		{
			using (InstalledDomain installed = new InstalledDomain())
				Assert.Equal("False True " + (int)Nagware.OperationType.CheckInvalid + " False True",
					installed.Create<ConsoleStartRunner>().Licence());
			// The reminder's InvalidKey state uses the same number as the CheckInvalid operation.
			Assert.Equal((int)Nagware.OperationType.CheckInvalid, Nagware.ReminderState.InvalidKey);
		}

		[Fact]
		public void StoredPasswordRoundTrips()
		{
			// Non-ASCII characters must survive the round trip.
			string stored = EncryptionModule.Encrypter.Encrypt("pässword 1");
			Assert.NotEqual("pässword 1", stored);
			Assert.Equal("pässword 1", EncryptionModule.Encrypter.Decrypt(stored));
			// Empty input gives empty output.
			Assert.Equal("", EncryptionModule.Encrypter.Encrypt(""));
		}

		[Fact]
		public void RightsPolicyGivesEachKeyItsRights()
		{
			CommonUtils.UserRightsPolicy policy = new CommonUtils.UserRightsPolicy();
			policy.SetRightPolicy("Licensing", selmcrmi.Authentication.Rights.View);
			policy.SetRightPolicy("CheckForUpdates", selmcrmi.Authentication.Rights.All);
			// General GeneralPage: read-only unless (rights & 3) == 3.
			Assert.NotEqual(3, policy.GetRightPolicy("Licensing") & 3);
			Assert.Equal(3, policy.GetRightPolicy("CheckForUpdates") & 3);
			// A key that was never set returns 0.
			Assert.Equal(0, policy.GetRightPolicy("Options.Users"));
		}

		/// <summary>The shipped console layout loads with the framework's own schema (CalvaTro Settings).</summary>
		[Fact]
		public void FrameworkConfigurationNamesThePages()
		{
			// The true argument makes this throw if CalvaTro's Settings type cannot load.
			Type settingsType = Type.GetType("Settings, CalvaTro", true);
			string file = Path.Combine(Programs.Folder, "Data", "toolcfg_frameworkConfig.xml");
			dynamic settings;
			using (XmlReader r = XmlReader.Create(file))
				settings = new XmlSerializer(settingsType).Deserialize(r);
			System.Collections.Generic.Dictionary<string, string> pages = new System.Collections.Generic.Dictionary<string, string>();
			foreach (dynamic m in settings.Configuration.Pages)
				pages[(string)m.id] = (string)m.dll;
			Assert.Equal("General.dll", pages["idGeneral"]);
			Assert.Equal("Configurations.dll", pages["idConfigurations"]);
			Assert.True(File.Exists(Path.Combine(Programs.Folder, "General.dll")));
			Assert.True(File.Exists(Path.Combine(Programs.Folder, "Configurations.dll")));
			int parts = 0;
			foreach (dynamic m in settings.Configuration.PageParts)
			{
				Assert.Equal("idConfigurations", (string)m.parent);
				parts++;
			}
			// Every page part belongs under idConfigurations, and there must be at least eight.
			Assert.True(parts >= 8);
			// A menu item's parent comes before it (CalvaTro BuildMainMenu finds only items already added).
			System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
			foreach (dynamic mi in settings.Configuration.MenuItems)
			{
				string parent = mi.parent;
				Assert.True(string.IsNullOrEmpty(parent) || seen.Contains(parent), (string)mi.id);
				seen.Add((string)mi.id);
			}
		}
	}
}
