using System;
using System.Collections.Generic;

namespace selmcrmi.ComputersSettings
{
	/// <summary>
	/// A group of computers, kept as an object named for it under
	/// "ESM Settings.Event Sources.Computer Groups"; its computers are its child objects.
	/// ScanFrequency is in seconds (5 or less = real time). SyncFileName is where the synchronizer
	/// leaves the domain's "name;isServer" lines for ComputerSync.
	/// </summary>
	public class ComputerGroupInfo
	{
		private string syncFileName;

		public ComputerGroupInfo()
		{
			Id = Guid.NewGuid();
			Name = "";
			Enabled = true;
			ScanFrequency = 3600;
			AutoArchive = 1;
			WindowsEventsLogs = new List<Guid>();
			WindowsArchiveAllEvents = true;
			W3CFolders = new List<string>();
			SyslogProcessEvents = true;
			SNMPTrapsProcessEvents = true;
			NormalOperationTime = "";
			UserName = "";
			Password = "";
			DomainName = "";
			Profiles = new List<Guid>();
			Checks = new List<string>();
		}

		public Guid Id { get; set; }
		public string Name { get; set; }
		public bool IsServer { get; set; }
		public bool Enabled { get; set; }
		public int ScanFrequency { get; set; }
		/// <summary>Bit 1: archive the events to files.</summary>
		public int AutoArchive { get; set; }
		public bool ChecksEnabled { get; set; }
		internal List<string> Checks { get; set; }
		public bool AuditThresholdEnabled { get; set; }
		public int AuditThresholdInterval { get; set; }
		public List<Guid> WindowsEventsLogs { get; set; }
		public bool WindowsArchiveAllEvents { get; set; }
		public bool WindowsPurgeEvents { get; set; }
		public List<string> W3CFolders { get; set; }
		public bool SyslogProcessEvents { get; set; }
		public bool SNMPTrapsProcessEvents { get; set; }
		/// <summary>A NormalOpTimeEncoder string.</summary>
		public string NormalOperationTime { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		/// <summary>Ids of the rule sets applied to the group's computers.</summary>
		internal List<Guid> Profiles { get; set; }
		public string DomainName { get; set; }
		/// <summary>What the domain sync adds: 1 workstations, 2 servers, 4 Exchange, 8 ISA, 16 DCs.</summary>
		public int DomainSyncFlags { get; set; }

		public string SyncFileName
		{
			get { return string.IsNullOrEmpty(syncFileName) ? Config.DataFolder + "\\sync_" + Id.ToString() + ".txt" : syncFileName; }
			set { syncFileName = value; }
		}

		/// <summary>SyncFileName as set (empty: the default one), which is what is kept.</summary>
		internal string StoredSyncFileName
		{
			get { return syncFileName ?? ""; }
			set { syncFileName = value; }
		}
	}
}
