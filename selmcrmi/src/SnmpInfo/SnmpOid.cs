using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace selmcrmi.SnmpInfo
{
	/// <summary>
	/// One node of the MIB tree read from Data\snmpinfo.xml. Oid is dotted with its first two arcs
	/// merged as BER writes them (iso.org = "43", so enterprises is "43.6.1.4.1").
	/// </summary>
	public class SnmpOid
	{
		public SnmpOid()
		{
			Name = "";
			Oid = "";
			Children = new List<SnmpOid>();
		}

		[XmlAttribute]
		public string Name { get; set; }

		[XmlAttribute]
		public string Oid { get; set; }

		[XmlElement("SnmpOid")]
		public List<SnmpOid> Children { get; set; }

		/// <summary>The parent node; null at the root (set by AdjustParents, not stored).</summary>
		[XmlIgnore]
		public SnmpOid ParentObj { get; set; }

		/// <summary>ConfigSNMPTraps: the parent's dotted number (this Oid without its last arc; "" at the top).</summary>
		[XmlIgnore]
		public string ParentOid
		{
			get { return ParentObj != null ? ParentObj.Oid : (Oid.LastIndexOf('.') > 0 ? Oid.Substring(0, Oid.LastIndexOf('.')) : ""); }
		}

		/// <summary>The names from the root down, joined by ".".</summary>
		[XmlIgnore]
		public string FullName
		{
			get { return ParentObj == null ? Name : ParentObj.FullName + "." + Name; }
		}

		/// <summary>Links every child to its parent, down the whole tree.</summary>
		public void AdjustParents()
		{
			foreach (SnmpOid child in Children)
			{
				child.ParentObj = this;
				child.AdjustParents();
			}
		}

		/// <summary>The node (this one or below) whose FullName is fullName; null when none.</summary>
		public SnmpOid LookupOidByFullName(string fullName)
		{
			if (FullName == fullName)
				return this;
			foreach (SnmpOid child in Children)
			{
				if (fullName.StartsWith(child.FullName, StringComparison.Ordinal))
				{
					SnmpOid found = child.LookupOidByFullName(fullName);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		/// <summary>The children (the same list as Children).</summary>
		[XmlIgnore]
		public List<SnmpOid> SubItems
		{
			get { return Children; }
		}

		/// <summary>The node (this one or below) with this dotted number; null when none.</summary>
		public SnmpOid LookupOid(string oid)
		{
			if (oid == null)
				return null;
			oid = oid.Trim().TrimStart('.');
			if (Oid == oid)
				return this;
			foreach (SnmpOid child in Children)
			{
				SnmpOid found = child.LookupOid(oid);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The first node (this one or below) with this name, case-insensitive; null when none.</summary>
		public SnmpOid LookupOidByName(string name)
		{
			List<SnmpOid> list = LookupOidsByName(name);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>Every node (this one or below) with this name, case-insensitive.</summary>
		public List<SnmpOid> LookupOidsByName(string name)
		{
			List<SnmpOid> list = new List<SnmpOid>();
			CollectByName(name, list);
			return list;
		}

		private void CollectByName(string name, List<SnmpOid> list)
		{
			if (string.Compare(Name, name, StringComparison.OrdinalIgnoreCase) == 0)
				list.Add(this);
			foreach (SnmpOid child in Children)
				child.CollectByName(name, list);
		}
	}
}
