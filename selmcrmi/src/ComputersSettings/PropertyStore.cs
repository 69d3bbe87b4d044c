using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.ComputersSettings
{
	/// <summary>
	/// Copies the public read/write properties of a settings class to and from the values of a
	/// settings object (bool "1"/"0", numbers, Guid, List&lt;Guid&gt; comma-joined, List&lt;string&gt;
	/// one per line). Id, Name and GroupId are the object's own id, name and parent, so they are skipped.
	/// </summary>
	internal static class PropertyStore
	{
		/// <summary>
		/// NonPublic lets private properties through too, and CanWrite is true for any set
		/// accessor, including a private one.
		/// </summary>
		private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		private static readonly HashSet<string> skipped = new HashSet<string> { "Id", "Name", "GroupId", "W3cInheritSettings", "SyncFileName" };

		public static void Read(object target, DObj o)
		{
			foreach (PropertyInfo p in target.GetType().GetProperties(Flags))
			{
				if (!p.CanWrite || skipped.Contains(p.Name))
					continue;
				string s = o[p.Name];
				// A key missing from the object leaves the property at its current value.
				if (s == null)
					continue;
				try
				{
					p.SetValue(target, Parse(p.PropertyType, s), null);
				}
				catch (Exception ex)
				{
					// A bad stored value is logged and skipped, so the remaining properties still
					// load.
					LANDETROLog.LogWarning("Bad value {0}={1} in {2}: {3}", p.Name, s, o.GetFullName(), ex.Message);
				}
			}
		}

		public static void Write(object source, DObj o)
		{
			foreach (PropertyInfo p in source.GetType().GetProperties(Flags))
			{
				if (!p.CanWrite || skipped.Contains(p.Name))
					continue;
				o[p.Name] = Format(p.GetValue(source, null));
			}
		}

		private static object Parse(Type t, string s)
		{
			if (t == typeof(string))
				return s;
			if (t == typeof(bool))
				return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
			if (t == typeof(int))
				return int.Parse(s, CultureInfo.InvariantCulture);
			if (t == typeof(Guid))
				return new Guid(s);
			if (t == typeof(List<Guid>))
			{
				List<Guid> list = new List<Guid>();
				// Empty entries are dropped, so "" gives an empty list. A malformed id throws, and
				// Read logs it.
				foreach (string part in s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
					list.Add(new Guid(part));
				return list;
			}
			if (t == typeof(List<string>))
				return new List<string>(s.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
			throw new NotSupportedException(t.Name);
		}

		private static string Format(object v)
		{
			if (v == null)
				return null;
			if (v is bool)
				return (bool)v ? "1" : "0";
			if (v is int)
				return ((int)v).ToString(CultureInfo.InvariantCulture);
			if (v is List<Guid>)
				return string.Join(",", ((List<Guid>)v).ConvertAll(g => g.ToString()).ToArray());
			if (v is List<string>)
				return string.Join("\n", ((List<string>)v).ToArray());
			// Guid and any other type fall back to ToString. Parse only reads string, bool, int,
			// Guid and the two list types back.
			return v.ToString();
		}
	}
}
