using System;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ProfilesSettings
{
	/// <summary>A folder of rule sets of one log type.</summary>
	public class ProfileFolder
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
		public ProfileType Type { get; set; }
		public int Priority { get; set; }

		public ProfileFolder()
		{
			Name = "";
		}

		internal void Save(DObj o)
		{
			o.Id = Id;
			o["Name"] = Name ?? "";
			// Type is stored by number, so renumbering ProfileType changes the type of saved
			// folders.
			o["Type"] = ((int)Type).ToString();
			o["Priority"] = Priority.ToString();
		}

		internal static ProfileFolder Load(DObj o)
		{
			ProfileFolder f = new ProfileFolder();
			f.Id = o.Id;
			f.Name = o["Name"] ?? "";
			f.Type = (ProfileType)StoreUtil.GetInt(o, "Type", 0);
			// A missing Priority loads as 0, which sorts before folders added with a maximum + 1
			// priority.
			f.Priority = StoreUtil.GetInt(o, "Priority", 0);
			return f;
		}
	}
}
