using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace selmcrmi.ESMSettings.Data
{
	/// <summary>
	/// A named settings node: values by key and child objects by name. Full names join the names
	/// from the root with "." ("ESM Settings.Advanced Settings.monitor").
	/// </summary>
	public class DObj
	{
		public const string XmlElementName = "Obj";

		/// <summary>One lock for the whole settings tree (also ConfigMgr's), so a save never reads an object that another thread is changing.</summary>
		internal static readonly object TreeLock = new object();

		public string Name { get; set; }
		public Guid Id { get; set; }
		public DObj Parent { get; set; }
		public Dictionary<string, DObj> Objs { get; private set; }
		public Dictionary<string, string> Vals { get; private set; }
		public DateTime LastModTime { get; set; }

		public DObj(string name)
			: this(name, Guid.NewGuid())
		{
		}

		public DObj(string name, Guid id)
		{
			Name = name;
			Id = id;
			Objs = new Dictionary<string, DObj>();
			Vals = new Dictionary<string, string>();
			LastModTime = DateTime.Now;
		}

		/// <summary>The value of key, null when absent; setting null removes it.</summary>
		public string this[string key]
		{
			get
			{
				lock (TreeLock)
				{
					string v;
					return Vals.TryGetValue(key, out v) ? v : null;
				}
			}
			set
			{
				lock (TreeLock)
				{
					string old = this[key];
					if (old == value)
						return;
					if (value == null)
						Vals.Remove(key);
					else
						Vals[key] = value;
					LastModTime = DateTime.Now;
				}
			}
		}

		/// <summary>The children as a list of name/object pairs, in the dictionary's order.</summary>
		public List<KeyValuePair<string, DObj>> _EObjs
		{
			get { lock (TreeLock) { return new List<KeyValuePair<string, DObj>>(Objs); } }
		}

		public string GetFullName()
		{
			return Parent == null ? Name : Parent.GetFullName() + "." + Name;
		}

		/// <summary>The names of the direct children.</summary>
		public List<string> GetTLObjectsNames()
		{
			lock (TreeLock)
			{
				return new List<string>(Objs.Keys);
			}
		}

		/// <summary>A child by name, else the object below this one whose full name is name; null if none.</summary>
		public DObj LookupObjectByName(string name)
		{
			lock (TreeLock)
			{
				DObj o;
				if (name == null)
					return null;
				if (Objs.TryGetValue(name, out o))
					return o;
				foreach (DObj child in Objs.Values)
				{
					if (child.GetFullName() == name)
						return child;
					o = child.LookupObjectByName(name);
					if (o != null && o.GetFullName() == name)
						return o;
				}
				return null;
			}
		}

		/// <summary>The child of that name, added when missing.</summary>
		public DObj LookupOrCreateTLObjectByName(string name)
		{
			lock (TreeLock)
			{
				DObj o;
				if (!Objs.TryGetValue(name, out o))
				{
					// an empty object is no change yet: LastModTime stays
					o = new DObj(name);
					o.Parent = this;
					Objs[name] = o;
				}
				return o;
			}
		}

		/// <summary>This object or one below it with that id; null if none.</summary>
		public DObj LookupObjectById(Guid id)
		{
			lock (TreeLock)
			{
				if (Id == id)
					return this;
				foreach (DObj child in Objs.Values)
				{
					DObj o = child.LookupObjectById(id);
					if (o != null)
						return o;
				}
				return null;
			}
		}

		/// <summary>Adds (or replaces) a child under its own name and makes this its parent.</summary>
		public void AddObj(DObj child)
		{
			lock (TreeLock)
			{
				child.Parent = this;
				Objs[child.Name] = child;
				LastModTime = DateTime.Now;
			}
		}

		/// <summary>Removes the child of that name; false when there is none.</summary>
		public bool RemoveObj(string name)
		{
			lock (TreeLock)
			{
				bool removed = Objs.Remove(name);
				if (removed)
					LastModTime = DateTime.Now;
				return removed;
			}
		}

		/// <summary>A deep copy with the same ids, with no parent.</summary>
		public DObj Clone()
		{
			lock (TreeLock)
			{
				DObj c = new DObj(Name, Id);
				c.LastModTime = LastModTime;
				foreach (KeyValuePair<string, string> v in Vals)
					c.Vals[v.Key] = v.Value;
				foreach (DObj child in Objs.Values)
					c.AddObj(child.Clone());
				c.LastModTime = LastModTime;
				return c;
			}
		}

		/// <summary>&lt;Obj Name Id Mod&gt;&lt;V K="key"&gt;value&lt;/V&gt;...&lt;Obj .../&gt;&lt;/Obj&gt;</summary>
		public XmlElement ToXmlElement(XmlDocument doc)
		{
			lock (TreeLock)
			{
				XmlElement e = doc.CreateElement(XmlElementName);
				e.SetAttribute("Name", Name);
				e.SetAttribute("Id", Id.ToString());
				e.SetAttribute("Mod", LastModTime.ToString("o", CultureInfo.InvariantCulture));
				foreach (KeyValuePair<string, string> v in Vals)
				{
					XmlElement ve = doc.CreateElement("V");
					ve.SetAttribute("K", v.Key);
					ve.InnerText = v.Value;
					e.AppendChild(ve);
				}
				foreach (DObj child in Objs.Values)
					e.AppendChild(child.ToXmlElement(doc));
				return e;
			}
		}

		/// <summary>Reads an object written by ToXmlElement, under parent (may be null).</summary>
		public static DObj FromXmlElement(XmlElement e, DObj parent)
		{
			Guid id;
			try { id = new Guid(e.GetAttribute("Id")); }
			catch (Exception) { id = Guid.NewGuid(); }
			DObj o = new DObj(e.GetAttribute("Name"), id);
			o.Parent = parent;
			foreach (XmlNode n in e.ChildNodes)
			{
				XmlElement c = n as XmlElement;
				if (c == null)
					continue;
				if (c.Name == "V")
					o.Vals[c.GetAttribute("K")] = c.InnerText;
				else if (c.Name == XmlElementName)
				{
					DObj child = FromXmlElement(c, o);
					o.Objs[child.Name] = child;
				}
			}
			DateTime mod;
			if (DateTime.TryParse(e.GetAttribute("Mod"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out mod))
				o.LastModTime = mod;
			return o;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
