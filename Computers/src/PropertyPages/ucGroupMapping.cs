/*
 * Plain data holders: one pairs a group name with its Guid, and the other adds a domain and an
 * integer sync type. Each property is set individually after the parameterless constructor, and no
 * value is checked.
 */
using System.Windows.Forms;
using System;
using System.DirectoryServices;
using System.Data.OleDb;
using OraConfig;
using Computers;

namespace Computers.PropertyPages
{
	#region GroupDataType

	internal class GroupDataType
	{
		public GroupDataType()
		{
		}

		private string groupName;
		private Guid groupId;

		public string GroupName
		{
			get{return groupName;}
			set{groupName = value;}
		}

		public Guid GroupId
		{
			get{return groupId;}
			set{groupId = value;}
		}

		/// <summary>
		/// Returns only the name, not the Guid, so any text built from the object shows the name,
		/// or null while the name is unset.
		/// </summary>
		public override string ToString()
		{
			return groupName;
		}
	}
	#endregion

	#region SyncDataType

	internal class SyncDataType
	{
		public SyncDataType()
		{
		}

		private string domain;
		private int syncType;
		private string groupName;
		private Guid groupId;

		public string GroupName
		{
			get{return groupName;}
			set{groupName = value;}
		}

		public Guid GroupId
		{
			get{return groupId;}
			set{groupId = value;}
		}

		public string Domain
		{
			get{return domain;}
			set{domain = value;}
		}

		public int SynType
		{
			get{return syncType;}
			set{syncType = value;}
		}
	}
	#endregion
}
