/*
 * Keeps an in-memory table of running processes for each machine, built from Windows security
 * audit events, and saves it to one '@'-delimited file per machine. It also answers which user
 * owns a process. ProcessEvent is the entry point: a process-creation event (4688) builds a
 * ProcessInstance and adds it, an exit event (4689) removes it by pid, and a reset event (4608)
 * clears the machine's table. Each add or remove driven by an event rewrites the machine's file
 * through SaveDataForMachine, while LoadDataForMachine rebuilds the table from that file without
 * rewriting it. The outer table and each machine's table are synchronized Hashtables that are also
 * locked around compound steps and enumeration.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

using selmcrmi;
using Logger;
using DLib;


namespace EvtMgrs
{
	/// <summary>
	/// One process on one machine as reported by a creation event. Its names are case-normalized so
	/// that lookups and file round-trips compare consistently.
	/// </summary>
	public class ProcessInstance
	{

		protected string	machineName;
		protected string	processName;
		protected string	ownerUserName;
		protected string	selmID;
		protected int		processID;
		protected DateTime	startTime;
		protected DateTime	stopTime;
		protected bool		isUserAdmin;
		protected int		parent_pid;
		/// <summary>
		/// Set only by ProcessMgr.AddProcess when the parent pid is already in the same machine's
		/// table; otherwise it stays null.
		/// </summary>
		protected ProcessInstance		parentProcess;
		protected int		elevation = 1;

		/// <summary>
		/// Process names are stored lower-case, and owner and machine names upper-case. The admin
		/// flag is computed here by asking the trustee manager, so it reflects that answer at
		/// construction time, including when an instance is rebuilt from the file.
		/// </summary>
		public unsafe ProcessInstance(string _machineName, string _processName, string _ownerUserName, int _pid, int _elevation, int _parent_pid, DateTime _startTime, string _selmID)
		{
			this.processName	= _processName.ToLower(CultureInfo.InvariantCulture);
			this.ownerUserName	= _ownerUserName.ToUpper(CultureInfo.InvariantCulture);
			this.machineName	= _machineName.ToUpper(CultureInfo.InvariantCulture);
			this.processID		= _pid;
			this.elevation		= _elevation;
			this.parent_pid		= _parent_pid;
			this.startTime		= _startTime;
			this.selmID			= _selmID;
			// The trustee manager takes raw character pointers, so both names are copied into
			// unmanaged memory; StringToHGlobalAuto uses the platform width, which on Windows is
			// UTF-16 and matches char*.
			IntPtr pMachine		= Marshal.StringToHGlobalAuto(this.machineName);
			IntPtr pUser		= Marshal.StringToHGlobalAuto(this.ownerUserName.ToUpper(CultureInfo.InvariantCulture));

			try
			{
				// If this call throws, the error is logged and isUserAdmin keeps its default of
				// false.
				this.isUserAdmin	= EvtManagers.GetTrusteeMgr().IsUserAdmin((char*)pMachine.ToPointer(), (char*)pUser.ToPointer());
			}
			catch (Exception e)
			{
                LANDETROLog.LogError("ERROR: unexpected error checking if user {0} is admin.Error: {1}, {2}", this.ownerUserName, e.Message, e.InnerException != null ? e.InnerException.Message : "");
			}


			// These frees run after the catch, so the unmanaged copies are released whether or not
			// IsUserAdmin succeeded.
			Marshal.FreeHGlobal(pMachine);
			Marshal.FreeHGlobal(pUser);
		}

		public void SetParentProcess(ProcessInstance _process)
		{
			this.parentProcess		= _process;
		}

		/// <summary>
		/// Elevation 3 is the only value reported as not elevated; 0, 1 and 2 all return true.
		/// </summary>
		protected bool IsProcessElevated()
		{
			return (this.elevation != 3);
		}

		public bool IsProcessRunningUnderAdmin()
		{
			return this.isUserAdmin;
		}

		public string ProcessName
		{
			get
			{
				return this.processName;
			}
		}

		public int ProcessID
		{
			get
			{
				return this.processID;
			}
		}

		public int ParentProcessID
		{
			get
			{
				return this.parent_pid;
			}
		}

		public string OwnerName
		{
			get
			{
				return this.ownerUserName;
			}
		}

		public string SELMID
		{
			get
			{
				return this.selmID;
			}
		}
		
		/// <summary>
		/// Writes one line of eight fields, each followed by '@', in the order
		/// GetInstanceFromString reads them. Write failures are logged and swallowed, so one bad
		/// record does not stop SaveDataForMachine.
		/// </summary>
		public void SaveDataToFile(StreamWriter _file)
		{
			try
			{
				// The trailing '@' is why a well-formed line splits into nine parts, the last one
				// empty. The start time uses the invariant "G" pattern so that ParseExact with the
				// same pattern reads it back whatever the host culture.
				string line = String.Format("{0}@{1}@{2}@{3}@{4}@{5}@{6}@{7}@", this.processName, this.processID, this.ownerUserName, this.parent_pid, this.isUserAdmin, this.elevation, this.startTime.ToString("G",DateTimeFormatInfo.InvariantInfo), this.selmID);
				_file.WriteLine(line);
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("ERROR: unexpected error saving process to file on machine  {2}. Error: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "", this.machineName);
			}			
		}

		/// <summary>
		/// Returns null, after logging, for any line that does not split into exactly nine parts or
		/// that throws while the instance is built.
		/// </summary>
		public static ProcessInstance GetInstanceFromString(string _serializedInfo, string _machine)
		{
			ProcessInstance info = null;

			try
			{
				char [] dels = {'@'};
				string[] parts= _serializedInfo.Split(dels);
 				// process name@pid@user_name@parent pid@admin_user (true/false)@elevation@start_time@selmid@
				if (parts.Length != 9)
				{
					// A name or user containing '@' changes the part count, so such a record is
					// rejected here rather than misread.
					LANDETROLog.LogWarning("Cannot load process info for machine {0}, info {1}", _machine, _serializedInfo);
					return null;
				}

				int pid				=0;
				int ppid			= 0;
				int elev			= 0;
				DateTime stime;
				// An unparsable number leaves 0 in place, and TryParseExact leaves
				// DateTime.MinValue in stime when the text does not match.
				int.TryParse(parts[1], out pid);
				int.TryParse(parts[3], out ppid);
				int.TryParse(parts[5], out elev);
				DateTime.TryParseExact(parts[6], "G", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out stime);
				bool _isAdmin		= parts[4].ToUpper(CultureInfo.InvariantCulture) == "TRUE";
				
				// The machine name comes from the caller, since it is not among the serialized
				// fields.
				info = new ProcessInstance(_machine, parts[0], parts[2], pid, elev, ppid,stime, parts[7]);
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("ERROR: unexpected error loading process from string {3} on machine  {2}. Error: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "", _machine, _serializedInfo);
			}			
			return info;
		}
	} //ProcessInstance

	/// <summary>
	/// Per-machine process cache: the outer table maps an upper-cased machine name to a
	/// synchronized table, which maps an int pid to its ProcessInstance.
	/// </summary>
	public class ProcessMgr
	{
		protected Hashtable			processes;

		/// <summary>
		/// Never returns null. An unknown machine gets a new empty table under its upper-cased
		/// name, so even a read-only lookup leaves an entry behind. The lock makes the
		/// check-and-add atomic, so two threads cannot both insert a table for the same machine.
		/// </summary>
		protected Hashtable GetProcessesByMachine(string _machine)
		{
			string machine		= _machine.ToUpper(CultureInfo.InvariantCulture);
			lock(this.processes)
			{
				if (this.processes.ContainsKey(machine))
				{
					return (Hashtable)this.processes[machine];
				}
				else
				{
					Hashtable users		= Hashtable.Synchronized(new Hashtable());
					this.processes.Add(machine, users);
					return users;
				}
			}
		}

        /// <summary>
        /// A pid that is already present is replaced, so a reused pid overwrites the older process.
        /// The parent link is made only when the parent was added first; a parent added later is
        /// not linked back to existing children.
        /// </summary>
        protected void AddProcess(string _machine, ProcessInstance _process, bool _saveDataToFile)
        {
            Hashtable processes = GetProcessesByMachine(_machine);
            if (processes == null) return;
            lock (processes)
            {
                processes[_process.ProcessID] = _process;

                // Now look for the parent process among the known processes of the machine
                if (processes.ContainsKey(_process.ParentProcessID))
                {
                    _process.SetParentProcess((ProcessInstance)processes[_process.ParentProcessID]);
                }
            }

            // Loading passes false so that reading the file does not rewrite it line by line,
            // while event-driven adds pass true. The save runs outside the machine lock, and
            // SaveDataForMachine takes that lock again itself.
            if (_saveDataToFile)
            {
                SaveDataForMachine(_machine);
            }
            LANDETROLog.LogInfo("Added process {0} - {1} to machine {2}", _process.ProcessName, _process.ProcessID, _machine);
        }

        /// <summary>
        /// Removing an unknown pid still rewrites the file and logs the removal.
        /// </summary>
        protected void RemoveProcess(string _machine, int _processID)
        {
            Hashtable processes = GetProcessesByMachine(_machine);
            if (processes == null) return;
            lock (processes)
            {
                if (processes.ContainsKey(_processID))
                {
                    processes.Remove(_processID);
                }
            }
            SaveDataForMachine(_machine);
            LANDETROLog.LogInfo("Removed process {0} from machine {1}", _processID, _machine);
        }

        protected ProcessInstance GetProcessByMachine(string _machine, int _processID)
        {
            Hashtable processes = GetProcessesByMachine(_machine);
            if (processes == null)
            {
                return null;
            }
            lock (processes)
            {
                if (processes.ContainsKey(_processID))
                {
                    return (ProcessInstance)processes[_processID];
                }
            }
            return null;
        }

		/// <summary>
		/// The name is lower-cased to match the form ProcessInstance stores. When several processes
		/// share a name, the first one met while enumerating wins, and Hashtable order is not
		/// insertion order, so which one is returned is not fixed.
		/// </summary>
		protected ProcessInstance GetProcessByMachine(string _machine, string _processName)
		{
			Hashtable processes = GetProcessesByMachine(_machine);
			string name		= _processName.ToLower(CultureInfo.InvariantCulture);

			if (processes == null) return null;
			lock(processes)
			{
				// Enumeration stays inside the lock because a synchronized Hashtable does not
				// protect enumerators against concurrent adds or removes.
				foreach(ProcessInstance pr in processes.Values)
				{
					if (pr.ProcessName == name)
					{
						return pr;
					}

				}
			}
			return null;
		}

		public ProcessMgr()
		{
			processes	= Hashtable.Synchronized(new Hashtable());
		}

        /// <summary>
        /// Returns "" when the index is past the last part (with a warning) or when the chosen part
        /// splits into fewer than three pieces.
        /// </summary>
        public static string GetTagByIndex(string _tags, int _index)
        {
            string tag = "";

            string[] pSep = new string[] { "%@", "~%" };
            // Splits the tag list into parts on either "%@" or "~%", dropping empty parts; _index
            // then counts these parts from zero.
            string[] parts = _tags.Split(pSep, StringSplitOptions.RemoveEmptyEntries);
            string subTags = "";
            if (parts.Length <= _index)
            {
                LANDETROLog.LogWarning("Cannot find tag index {0} in tags {1}", _index, _tags);
                return tag;
            }
            char[] dels = { '@', '~' };
            subTags = parts[_index];
            parts = parts[_index].Split(dels);
            // Splitting on '@' and '~' gives three pieces for a part shaped like "x@value~"
            // (pieces "x", "value" and ""), and the middle piece is the tag.
            if (parts.Length == 3)
            {
                tag = parts[1];
            }
            else
                // some process path have '@' in the path so, we need to make sure we discard it. We will take the string
                // between position "<path>@<processname>~
                if (parts.Length > 3)
                {
                    // Example: the part "x@C:\a@b\p.exe~" splits into four pieces. The text after
                    // the first '@' is "C:\a@b\p.exe~", and cutting at the last '~' leaves
                    // "C:\a@b\p.exe".
                    int index = subTags.IndexOf('@');

                    subTags = subTags.Substring(index + 1);
                    index = subTags.LastIndexOf('~');
                    subTags = subTags.Substring(0, index);

                    tag = subTags;
                }
            return tag;
        }

		/// <summary>
		/// Only events 5031 and 5154 through 5159 are looked up; any other id returns "" and leaves
		/// _selmid null. On a match it returns the cached owner and sets _selmid from the same
		/// process.
		/// </summary>
		public string GetProcessOwnerForEvent(int _eventID, string _machine, string _relTags, out string _selmid)
		{
			string process			= "";
			_selmid					= null;

			try
			{
				if (((_eventID < 5154) || (_eventID >5159)) && (_eventID != 5031))
				{
					return process;
				}
				string name		= GetTagByIndex(_relTags, 1); //1..n~%nume_proces~
				int pid				= 0;
				ProcessInstance proc= null;
				if (_eventID != 5031)
				{
					string sPid			= GetTagByIndex(_relTags, 0);
                    // A "0x" prefix switches to hex parsing of the rest, so "0x1a4" gives 420;
                    // otherwise the text is read as decimal, and a failed parse leaves pid at 0.
                    int.TryParse(sPid.StartsWith("0x") ? sPid.Substring(2) : sPid, sPid.StartsWith("0x") ? NumberStyles.HexNumber : NumberStyles.Any, NumberFormatInfo.InvariantInfo, out pid);
				    proc				= GetProcessByMachine(_machine, pid);
				}
				// Event 5031 skips the pid lookup, and a miss on the pid falls back to the first
				// process with the name from tag 1.
				if (proc == null)
				{
					proc			= GetProcessByMachine(_machine, name);
				}
				if (proc != null)
				{
					_selmid		= proc.SELMID;
					return proc.OwnerName;
				}

			}
			catch (Exception e)
			{
				LANDETROLog.LogError("ERROR: unexpected error getting proces owner for event {2}, machine {3}, tags {4}, {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "", _eventID, _machine, _relTags);
			}
			return process;
		}

		/// <summary>
		/// Accepts only 4688 (add a process), 4689 (remove one) and 4608 (clear the machine), and
		/// logs a warning for anything else. Tags are read by zero-based position through
		/// GetTagByIndex.
		/// </summary>
		public void ProcessEvent(int _eventID, string _machine, DateTime _eventTime, string _relTags, string _selmID)
		{
			if ((_eventID != 4688) && (_eventID != 4689) && (_eventID != 4608))
			{
				LANDETROLog.LogWarning("Process event id {0} from machine {1} not suitable for processing", _eventID, _machine);
				return;
			}

			int pid			= 0;
			int ppid		= 0;
			int elevation	= 0;
			string name		= "";
			string user		= "";
			string sTaskCategory, sPID;
			
			// if reset machine event
			if (_eventID == 4608)
			{
                Hashtable processes = GetProcessesByMachine(_machine);
                lock (processes)
                {
                    // Only the in-memory table is cleared. The machine's file keeps its old lines
                    // until the next add or remove rewrites it, so a LoadDataForMachine call
                    // before then restores them.
                    processes.Clear();
                }
                LANDETROLog.LogInfo("RESET machine detected, cleared all the processes from the cache for machine {0}", _machine);
				return;
			}

			if (_eventID == 4688)
			{
                LANDETROLog.LogInfo("Processing event 4688 for machine {0}, tags {1}", _machine, _relTags);

                // Tag 7 is parsed as the parent pid and tag 4 as the process pid, both with the
                // same "0x" hex rule used in GetProcessOwnerForEvent.
                sTaskCategory = GetTagByIndex(_relTags, 7);
                int.TryParse(sTaskCategory.StartsWith("0x") ? sTaskCategory.Substring(2) : sTaskCategory, sTaskCategory.StartsWith("0x") ? NumberStyles.HexNumber : NumberStyles.Any, NumberFormatInfo.InvariantInfo, out ppid);
                sPID = GetTagByIndex(_relTags, 4);
                int.TryParse(sPID.StartsWith("0x") ? sPID.Substring(2) : sPID, sPID.StartsWith("0x") ? NumberStyles.HexNumber : NumberStyles.Any, NumberFormatInfo.InvariantInfo, out pid);
                sTaskCategory = GetTagByIndex(_relTags, 6);
                // The digit checks use IndexOf > 0, so a digit in the first position is ignored.
                // The '3' check runs separately and wins over '1' or '2'. If none of the three
                // digits appears after the first character, elevation stays 0.
                if (sTaskCategory.IndexOf('1') > 0)
                {
                    elevation = 1;
                }
                else
                    if (sTaskCategory.IndexOf('2') > 0)
                    {
                        elevation = 2;
                    }
                if (sTaskCategory.IndexOf('3') > 0)
                {
                    elevation = 3;
                }
                name = GetTagByIndex(_relTags, 5);
                // The owner is tag 2 and tag 1 joined by a backslash; ProcessInstance then
                // upper-cases it.
                user = GetTagByIndex(_relTags, 2) + @"\" + GetTagByIndex(_relTags, 1);

                ProcessInstance instance = new ProcessInstance(_machine, name, user, pid, elevation, ppid, _eventTime, _selmID);
                // Passing true rewrites the machine's whole file after this single start.
                AddProcess(_machine, instance, true);
            }
			else 
			{ 
				LANDETROLog.LogInfo("Processing event 4689 for machine {0}, tags {1}", _machine, _relTags);

                // For an exit event the pid comes from tag 5, not from tag 4 as for a start.
                sPID = GetTagByIndex(_relTags, 5);
                int.TryParse(sPID.StartsWith("0x") ? sPID.Substring(2) : sPID, sPID.StartsWith("0x") ? NumberStyles.HexNumber : NumberStyles.Any, NumberFormatInfo.InvariantInfo, out pid);
                RemoveProcess(_machine, pid);
            }		 
		}

		/// <summary>
		/// Rebuilds the machine's table from its file, adding each readable line without saving;
		/// lines that GetInstanceFromString rejects are skipped. Entries already cached under the
		/// same pids are replaced, and other entries are kept.
		/// </summary>
		public void LoadDataForMachine(string _machine)
		{

			StreamReader file		= null;

			try
			{
				try
				{
					file			= new StreamReader(string.Format(@"{0}\{1}_PR.dat", Config.DataFolder_OperationalEVTScanData, _machine));
				}
				catch (Exception)
				{
					LANDETROLog.LogInfo("Process file doesn't exist for machine {0}", _machine);
					return;
				}
				while(!file.EndOfStream)
				{
					ProcessInstance m	= ProcessInstance.GetInstanceFromString(file.ReadLine(), _machine);
					if (m != null)
					{
						this.AddProcess(_machine, m, false);
					}
				}

				file.Close();
		    
				LANDETROLog.LogInfo("Succesfully loaded processes for machine {0}", _machine);
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("ERROR: unexpected error loading processes for machine {2}.Error: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "", _machine);
			}
		}


		/// <summary>
		/// Overwrites the file with the current table. For an unknown machine,
		/// GetProcessesByMachine creates an empty table, so an empty file is written.
		/// </summary>
		public void SaveDataForMachine(string _machine)
		{
			
			try
			{
				StreamWriter file	= new StreamWriter(string.Format(@"{0}\{1}_PR.dat", Config.DataFolder_OperationalEVTScanData, _machine));

				Hashtable processes	= GetProcessesByMachine(_machine);

                // Holding the lock while writing stops adds and removes from changing the table
                // mid-enumeration.
                lock (processes)
                {
                    foreach (ProcessInstance pr in processes.Values)
                    {
                        pr.SaveDataToFile(file);
                    }
                }
				file.Flush();
				file.Close();
				
				LANDETROLog.LogInfo("Succesfully serialized processes for machine {0}", _machine);
			}
			catch (Exception e)
			{
				LANDETROLog.LogError("ERROR: unexpected error saving processes for machine {2}.Error: {0}, {1}", e.Message, e.InnerException != null ? e.InnerException.Message : "", _machine);
			}
			return;
		}

		/// <summary>
		/// Returns "N/A" when no process with that name, compared in lower case, is cached for the
		/// machine.
		/// </summary>
		public string GetUserNameForProcess(string _machine, string _processName)
		{
			string userName			= "N/A";
			ProcessInstance proc	= GetProcessByMachine(_machine, _processName);
			if (proc != null)
			{
				return proc.OwnerName;
			}
			return userName;
		}

		/// <summary>
		/// Returns "N/A" when the pid is not cached for the machine.
		/// </summary>
		public string GetUserNameForProcess(string _machine, int _processID)
		{
			string userName			= "N/A";
			ProcessInstance proc	= GetProcessByMachine(_machine, _processID);
			if (proc != null)
			{
				return proc.OwnerName;
			}
			return userName;
		}

		/// <summary>
		/// Drops the machine's table from memory only; the file stays, so LoadDataForMachine can
		/// restore it later.
		/// </summary>
		public void UnloadDatatForMachine(string _machine)
		{
			
			lock(this.processes)
			{
				if (this.processes.ContainsKey(_machine.ToUpper(CultureInfo.InvariantCulture)))
				{
					this.processes.Remove(_machine.ToUpper(CultureInfo.InvariantCulture));
				}
			}

			LANDETROLog.LogInfo("Unloaded the data for machine {0}", _machine);
		}

	} //ProcessMgr

	/// <summary>
	/// The explicit values fix each member's integer, so reordering the members does not change
	/// them.
	/// </summary>
	internal enum CacheType
	{
		logonCache		= 0,
		criticalsCache	= 1,
		serviceCache	= 2,
		networkCache	= 3,
		checkCache		= 4,
	}

	/// <summary>
	/// Managed mirror of the Win32 NETRESOURCE structure used by the WNet network-connection
	/// functions. The field order must match the native layout, and the strings are marshaled as
	/// UTF-16 pointers.
	/// </summary>
	internal struct NETRESOURCE
	{
		public int		dwScope;
		public int		dwType;
		public int		dwDisplayType;
		public int		dwUsage;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string	lpLocalName;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string	lpRemoteName;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string	lpComment;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string	lpProvider;
	}

}
