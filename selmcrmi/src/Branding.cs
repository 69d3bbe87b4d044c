/*
 * Holds the product's fixed name, version and service strings in one shared table; GetProperty
 * looks a key up and ToString lists every pair.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace selmcrmi
{
	/// <summary>The product's names and versions (GetProperty keys that the callers read).</summary>
	public class Branding
	{
		/// <summary>
		/// Keys compare with case, so "productnameshort" finds nothing.
		/// </summary>
		private static readonly Dictionary<string, string> properties = new Dictionary<string, string>
		{
			{ "ProductNameShort", "EventsManager" },
			{ "ProductNameLong", "LANDETRO EventsManager" },
			{ "ProductSignature", "EventsManager" },
			{ "DownloadLocation", "http://127.0.0.1/download" },
			{ "ProductMajorVer", "8" },
			{ "ProductMinorVer", "2" },
			{ "Copyright", "Copyright (c) LANDETRO" },
			{ "ServiceName", "EventsManager Processor Service" },
		};

		/// <summary>The value of key; null when there is none.</summary>
		public string GetProperty(string key)
		{
			string v;
			// The null test comes first because TryGetValue throws on a null key; both cases give
			// null.
			return key != null && properties.TryGetValue(key, out v) ? v : null;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("Branding:");
			// Each pair adds " key=value;", e.g. "Branding: ProductMajorVer=8; ProductMinorVer=2;"
			// for those two entries.
			foreach (KeyValuePair<string, string> p in properties)
				sb.AppendFormat(" {0}={1};", p.Key, p.Value);
			return sb.ToString();
		}
	}
}
