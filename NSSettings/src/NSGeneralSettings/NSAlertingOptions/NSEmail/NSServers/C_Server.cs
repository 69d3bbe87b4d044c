using System;
using selmcrmi;
using selmcrmi.ESMSettings.Data;
using NSESMSettings;

namespace NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers
{
	/// <summary>One SMTP server, the child of O_Servers named for the server's host. Password is kept encrypted by the callers.</summary>
	public class C_Server
	{
		/// <summary>
		/// Fixed at construction, so an instance always reads and writes the same child object.
		/// </summary>
		private readonly DObj obj;

		public C_Server(string name)
		{
			// The name is the child's key under O_Servers and comes back as Name.
			obj = O_Servers._DObj.LookupOrCreateTLObjectByName(name);
		}

		public DObj _DObj
		{
			get { return obj; }
		}

		/// <summary>The server's host name.</summary>
		public string Name
		{
			get { return obj.Name; }
		}

		public int Port
		{
			// 25 is the default passed in; the key string is the stored name.
			get { return SettingsValue.GetInt(obj, "Port", 25); }
			set { SettingsValue.SetInt(obj, "Port", value); }
		}

		public string SenderEmail
		{
			get { return SettingsValue.GetString(obj, "SenderEmail", ""); }
			set { SettingsValue.SetString(obj, "SenderEmail", value); }
		}

		public string SenderDisplayName
		{
			get { return SettingsValue.GetString(obj, "SenderDisplayName", ""); }
			set { SettingsValue.SetString(obj, "SenderDisplayName", value); }
		}

		public bool LogonRequired
		{
			get { return SettingsValue.GetBool(obj, "LogonRequired", false); }
			set { SettingsValue.SetBool(obj, "LogonRequired", value); }
		}

		public string Username
		{
			get { return SettingsValue.GetString(obj, "Username", ""); }
			set { SettingsValue.SetString(obj, "Username", value); }
		}

		public string Password
		{
			get { return SettingsValue.GetString(obj, "Password", ""); }
			set { SettingsValue.SetString(obj, "Password", value); }
		}
	}
}
