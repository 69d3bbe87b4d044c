using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using selmcrmi.SnmpInfo;

namespace selmcrmi.MIBLoading
{
	/// <summary>
	/// Reads the OBJECT IDENTIFIER assignments of SMIv2 MIB text files (OBJECT IDENTIFIER,
	/// MODULE-IDENTITY, OBJECT-IDENTITY, OBJECT-TYPE, NOTIFICATION-TYPE ... ::= { parent n ... })
	/// and adds the nodes they define to a SnmpInfo tree (Oid in the tree's form: 1.3 = "43").
	/// </summary>
	public class MIBLoader
	{
		private static readonly Regex definition = new Regex(
			@"\b([a-z][\w-]*)\s+(?:OBJECT\s+IDENTIFIER\s*|(?:MODULE-IDENTITY|OBJECT-IDENTITY|OBJECT-TYPE|NOTIFICATION-TYPE|OBJECT-GROUP|NOTIFICATION-GROUP|MODULE-COMPLIANCE|AGENT-CAPABILITIES)\b[\s\S]*?)::=\s*\{([^}]*)\}");
		private static readonly Regex component = new Regex(@"^(?:([a-zA-Z][\w-]*)\((\d+)\)|(\d+)|([a-zA-Z][\w-]*))$");

		/// <summary>
		/// Adds to root the objects that the files of folder define; returns one report line per
		/// file and one per object whose parent no file or tree node names.
		/// </summary>
		public List<string> ImportMibs(string folder, SnmpOid root)
		{
			List<string> report = new List<string>();
			// name -> tree Oid, first from the tree itself
			Dictionary<string, string> known = new Dictionary<string, string>();
			AddKnown(root, known);
			known["iso"] = "1";                                 // above the tree's top, iso.org (43)

			// name, value components, file
			List<string[]> pending = new List<string[]>();
			foreach (string file in Directory.GetFiles(folder))
			{
				int count = 0;
				try
				{
					string text = File.ReadAllText(file);
					text = Regex.Replace(text, "\"[^\"]*\"", "\"\"");          // quoted texts (DESCRIPTION ...)
					text = Regex.Replace(text, @"--.*?(--|$)", " ", RegexOptions.Multiline);   // comments
					foreach (Match m in definition.Matches(text))
					{
						pending.Add(new string[] { m.Groups[1].Value, m.Groups[2].Value, Path.GetFileName(file) });
						count++;
					}
					report.Add(string.Format("{0}: {1} object definitions", Path.GetFileName(file), count));
				}
				catch (Exception ex)
				{
					report.Add(string.Format("{0}: {1}", Path.GetFileName(file), ex.Message));
				}
			}

			// resolve in passes: a parent may be defined later or in another file
			int added = 0;
			bool progress = true;
			while (progress && pending.Count > 0)
			{
				progress = false;
				for (int i = 0; i < pending.Count; i++)
				{
					string oid = Resolve(pending[i][1], known, root, ref added);
					if (oid == null)
						continue;
					known[pending[i][0]] = oid;
					if (AddNode(root, oid, pending[i][0]))
						added++;
					pending.RemoveAt(i--);
					progress = true;
				}
			}
			foreach (string[] p in pending)
				report.Add(string.Format("{0}: {1} not resolved ({{ {2} }})", p[2], p[0], p[1].Trim()));
			report.Add(string.Format("{0} objects added to the tree.", added));
			return report;
		}

		private static void AddKnown(SnmpOid node, Dictionary<string, string> known)
		{
			if (!known.ContainsKey(node.Name))
				known[node.Name] = node.Oid;
			foreach (SnmpOid child in node.SubItems)
				AddKnown(child, known);
		}

		/// <summary>The tree Oid of "{ parent n ... }"; null while the parent is unknown.</summary>
		private static string Resolve(string value, Dictionary<string, string> known, SnmpOid root, ref int added)
		{
			string oid = null;
			foreach (string part in value.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				Match m = component.Match(part);
				if (!m.Success)
					return null;
				if (oid == null && m.Groups[4].Success)
				{
					if (!known.TryGetValue(m.Groups[4].Value, out oid))
						return null;
					continue;
				}
				string arc = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
				if (arc == "")
					return null;
				if (oid == null)
					oid = arc;                                  // first arc: iso is "1"
				else if (oid == "1")
					oid = (40 + int.Parse(arc)).ToString();    // first two arcs merged
				else
					oid = oid + "." + arc;
				if (m.Groups[1].Success && IsUnderRoot(oid))
				{
					known[m.Groups[1].Value] = oid;
					if (AddNode(root, oid, m.Groups[1].Value))
						added++;
				}
			}
			return oid != null && IsUnderRoot(oid) ? oid : null;
		}

		/// <summary>Only OIDs under the tree's top, iso.org (1.3, merged as 43), fit the tree.</summary>
		private static bool IsUnderRoot(string oid)
		{
			return oid == "43" || oid.StartsWith("43.", StringComparison.Ordinal);
		}

		/// <summary>Adds the node (and missing nodes above it, named by their number); false when it was there.</summary>
		private static bool AddNode(SnmpOid root, string oid, string name)
		{
			if (root.LookupOid(oid) != null)
				return false;
			int dot = oid.LastIndexOf('.');
			string parentOid = oid.Substring(0, dot);
			SnmpOid parent = root.LookupOid(parentOid);
			if (parent == null)
			{
				AddNode(root, parentOid, parentOid.Substring(parentOid.LastIndexOf('.') + 1));
				parent = root.LookupOid(parentOid);
			}
			SnmpOid node = new SnmpOid();
			node.Name = name;
			node.Oid = oid;
			node.ParentObj = parent;
			parent.SubItems.Add(node);
			return true;
		}
	}
}
