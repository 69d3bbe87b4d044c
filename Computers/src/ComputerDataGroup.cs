/*
 * Plain data holder pairing a computer's Guid and name with a group name, a bool State, a LicType
 * string and a description. Every property reads and writes its backing field directly, with no
 * checks or defaults.
 */
using System;

namespace Computers
{
	class ComputerDataGroup
	{
		Guid computerId;
		string computerName;
		string groupName;
		bool state;
		string licType;
		string description;

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public string ComputerName
		{
			get { return computerName; }
			set { computerName = value; }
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

		public string LicType
		{
			get { return licType; }
			set { licType = value; }
		}
	}
}
