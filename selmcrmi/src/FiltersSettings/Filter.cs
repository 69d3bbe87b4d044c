using System;
using System.Collections.Generic;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.FiltersSettings
{
	/// <summary>
	/// A named list of filter lines: an event browser query or colour filter, or the condition of a
	/// processing rule (kept with its RuleInfo).
	/// </summary>
	public class Filter
	{
		internal const string LinesObj = "Lines";

		public Guid Id { get; set; }
		public Guid ParentId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public int Index { get; set; }
		/// <summary>ARGB colour of a colour filter.</summary>
		public int Color { get; set; }
		public bool IsColor { get; set; }
		public bool IsRule { get; set; }
		public bool IsViewer { get; set; }
		public FilterLineCollection Lines { get; set; }

		public Filter()
		{
			Id = Guid.NewGuid();
			Name = "";
			Description = "";
			Lines = new FilterLineCollection();
		}

		/// <summary>Writes the filter and its lines into o (its lines replace the ones there).</summary>
		internal void Save(DObj o)
		{
			o.Id = Id;
			o["ParentId"] = ParentId.ToString();
			o["Name"] = Name ?? "";
			o["Description"] = Description ?? "";
			o["Index"] = Index.ToString();
			o["Color"] = Color.ToString();
			o["IsColor"] = IsColor ? "1" : "0";
			o["IsRule"] = IsRule ? "1" : "0";
			o["IsViewer"] = IsViewer ? "1" : "0";
			o.RemoveObj(LinesObj);
			DObj lines = o.LookupOrCreateTLObjectByName(LinesObj);
			for (int i = 0; i < Lines.Count; i++)
			{
				FilterLine line = Lines.GetAt(i);
				DObj lo = new DObj(i.ToString("D4"), line.Id);
				line.Save(lo);
				lines.AddObj(lo);
			}
		}

		internal static Filter Load(DObj o)
		{
			Filter f = new Filter();
			f.Id = o.Id;
			f.ParentId = StoreUtil.GetGuid(o, "ParentId");
			f.Name = o["Name"] ?? "";
			f.Description = o["Description"] ?? "";
			f.Index = StoreUtil.GetInt(o, "Index", 0);
			f.Color = StoreUtil.GetInt(o, "Color", 0);
			f.IsColor = o["IsColor"] == "1";
			f.IsRule = o["IsRule"] == "1";
			f.IsViewer = o["IsViewer"] == "1";
			DObj lines;
			if (o.Objs.TryGetValue(LinesObj, out lines))
			{
				List<string> names = lines.GetTLObjectsNames();
				names.Sort(StringComparer.Ordinal);
				foreach (string name in names)
					f.Lines.Add(FilterLine.Load(lines.Objs[name]));
			}
			return f;
		}
	}
}
