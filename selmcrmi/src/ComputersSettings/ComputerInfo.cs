using System;
using System.Collections.Generic;

namespace selmcrmi.ComputersSettings
{
	/// <summary>
	/// A monitored computer, kept as an object named for it under its group. The Inherit* flags
	/// take the group's value instead of the computer's own. MachineFunctionalType's low 16 bits:
	/// 1 server, 2 workstation, 4 non-Windows, 8 default server.
	/// </summary>
	public class ComputerInfo
	{
		public ComputerInfo()
		{
			Id = Guid.NewGuid();
			Name = "";
			Enabled = true;
			UserName = "";
			Password = "";
			InheritCredentials = true;
			InheritChecks = true;
			InheritIsServer = true;
			Profiles = new List<Guid>();
			WindowsEventsInheritSettings = true;
			WindowsEventsLogs = new List<Guid>();
			WindowsArchiveAllEvents = true;
			W3CFolders = new List<string>();
			W3CInheritSettings = true;
			W3cArchiveAll = true;
			SyslogInheritSettings = true;
			SyslogArchiveAll = true;
			SyslogProcessEvents = true;
			SNMPTrapsInheritSettings = true;
			SNMPTrapsArchiveAll = true;
			SNMPTrapsProcessEvents = true;
			SNMPTrapsDecodePassword = "";
			AutoArchive = 1;
		}

		public Guid Id { get; set; }
		public string Name { get; set; }
		public bool Enabled { get; set; }
		public Guid GroupId { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public bool InheritCredentials { get; set; }
		public bool InheritChecks { get; set; }
		public bool InheritIsServer { get; set; }
		public bool IsServer { get; set; }
		public int MachineFunctionalType { get; set; }
		public bool ChecksEnabled { get; set; }
		/// <summary>Ids of the rule sets applied when WindowsEventsInheritSettings is off.</summary>
		public List<Guid> Profiles { get; set; }
		public bool AuditThresholdEnabled { get; set; }
		public int AuditThresholdInterval { get; set; }
		/// <summary>Bit 1: archive the events to files.</summary>
		public int AutoArchive { get; set; }
		public bool WindowsEventsInheritSettings { get; set; }
		public List<Guid> WindowsEventsLogs { get; set; }
		public bool WindowsPurgeEvents { get; set; }
		public bool WindowsArchiveAllEvents { get; set; }
		public bool WindowsVistaSubscription { get; set; }
		public List<string> W3CFolders { get; set; }
		public bool W3CInheritSettings { get; set; }
		/// <summary>The same flag as W3CInheritSettings.</summary>
		public bool W3cInheritSettings
		{
			get { return W3CInheritSettings; }
			set { W3CInheritSettings = value; }
		}
		public bool W3cArchiveAll { get; set; }
		public bool W3cPurgeEvents { get; set; }
		public bool SyslogInheritSettings { get; set; }
		public bool SyslogArchiveAll { get; set; }
		public bool SyslogProcessEvents { get; set; }
		public bool SNMPTrapsInheritSettings { get; set; }
		public bool SNMPTrapsArchiveAll { get; set; }
		public bool SNMPTrapsProcessEvents { get; set; }
		public bool SNMPTrapsDecodeMessages { get; set; }
		public string SNMPTrapsDecodePassword { get; set; }
		/// <summary>Names of the checks run on the computer (when it does not inherit them).</summary>
		internal List<string> Checks { get; set; } = new List<string>();
	}
}
