using System;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ProfilesSettings
{
	/// <summary>A rule set: the rules of one log type that computers and groups are given.</summary>
	public class Profile
	{
		/// <summary>
		/// Id stays Guid.Empty until ProfilesManager.AddProfile assigns one.
		/// </summary>
		public Guid Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public Guid FolderId { get; set; }
		public int Priority { get; set; }
		public ProfileType Type { get; set; }

		public Profile()
		{
			Name = "";
			Description = "";
		}

		internal void Save(DObj o)
		{
			o.Id = Id;
			o["Name"] = Name ?? "";
			o["Description"] = Description ?? "";
			o["FolderId"] = FolderId.ToString();
			o["Priority"] = Priority.ToString();
			o["Type"] = ((int)Type).ToString();
		}

		internal static Profile Load(DObj o)
		{
			Profile p = new Profile();
			p.Id = o.Id;
			p.Name = o["Name"] ?? "";
			p.Description = o["Description"] ?? "";
			p.FolderId = StoreUtil.GetGuid(o, "FolderId");
			p.Priority = StoreUtil.GetInt(o, "Priority", 0);
			// A missing or non-numeric Type loads as the ProfileType with value 0.
			p.Type = (ProfileType)StoreUtil.GetInt(o, "Type", 0);
			return p;
		}
	}
}
