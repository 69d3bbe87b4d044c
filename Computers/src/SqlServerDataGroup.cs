/*
 * Plain data holder linking a server name to a computer Guid, a group name, a bool State and an
 * int Type. Each property passes values straight to its field.
 */
using System;

namespace Computers
{
	class SqlServerDataGroup
	{
		Guid computerId;
		string serverName;
		string groupName;
		bool state;
		int type;

		public int Type
		{
			get { return type; }
			set { type = value; }
		}

		public string ServerName
		{
			get { return serverName; }
			set { serverName = value; }
		}

		public Guid ComputerId
		{
			get { return computerId; }
			set { computerId = value; }
		}

		public string GroupName
		{
			get { return groupName; }
			set { groupName = value; }
		}

		public bool State
		{
			get { return state; }
			set { state = value; }
		}
	}
}
