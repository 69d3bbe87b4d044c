using System;
using System.Collections.Generic;

namespace selmcrmi.UsersSettings
{
	/// <summary>
	/// A console user, also an alert recipient. WorkingHours is a NormalOpTimeEncoder string;
	/// DailyDigestSendTime only its time of day counts.
	/// </summary>
	public class User
	{
		public User()
		{
			// A fresh Id for a new user. UsersManager.ReadUser overwrites it with the stored one.
			Id = Guid.NewGuid();
			Name = "";
			Description = "";
			EmailAddress = "";
			MobileNumber = "";
			NetworkMessage = "";
			Password = "";
			// 1 is also the value UsersManager reads for a missing or unparsable Rights.
			Rights = 1;
			GroupsIds = new List<Guid>();
			WorkingHours = "";
			// Only the time is used, 08:00 by default. The date part is the same fixed value
			// ReadUser builds.
			DailyDigestSendTime = new DateTime(1980, 1, 1, 8, 0, 0);
		}

		public Guid Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string EmailAddress { get; set; }
		public string MobileNumber { get; set; }
		public string NetworkMessage { get; set; }
		public string Password { get; set; }
		public int Rights { get; set; }
		public List<Guid> GroupsIds { get; set; }
		public string WorkingHours { get; set; }
		public bool ReceivesDailyDigests { get; set; }
		public DateTime DailyDigestSendTime { get; set; }
		public bool SendEmailWorkingHours { get; set; }
		public bool SendEmailNotWorkingHours { get; set; }
		public bool SendSMSWorkingHours { get; set; }
		public bool SendSMSNotWorkingHours { get; set; }
		public bool NetSendWorkingHours { get; set; }
		public bool NetSendNotWorkingHours { get; set; }
	}
}
