using System;
using selmcrmi.ESMSettings.Data;

namespace selmcrmi.FiltersSettings
{
	/// <summary>
	/// One condition of a filter: [NOT] field operator value, with the brackets opened before it and
	/// closed after it, and the link to the next line (a new line links with And).
	/// </summary>
	public class FilterLine
	{
		public Guid Id { get; set; }
		public Guid IdFilter { get; set; }
		public int Index { get; set; }
		public string FieldName { get; set; }
		public string SqlFieldName { get; set; }
		/// <summary>Tag name inside the "@tag@value~tag~" column SqlFieldName when IsExtended.</summary>
		public string ExtendedFieldName { get; set; }
		public bool IsExtended { get; set; }
		public FieldType FieldType { get; set; }
		public FieldOperator FieldOperator { get; set; }
		public bool NotOperator { get; set; }
		public LineLinkOperator LineLinkOperator { get; set; }
		public int OpenBracketsCount { get; set; }
		public int ClosedBracketsCount { get; set; }
		public string Value { get; set; }
		public string DisplayValue { get; set; }

		public FilterLine()
		{
			// Every new line gets its own id, and Load overwrites it with the stored one.
			Id = Guid.NewGuid();
			FieldName = "";
			SqlFieldName = "";
			ExtendedFieldName = "";
			Value = "";
			DisplayValue = "";
			LineLinkOperator = LineLinkOperator.And;
		}

		internal void Save(DObj o)
		{
			o.Id = Id;
			o["IdFilter"] = IdFilter.ToString();
			o["Index"] = Index.ToString();
			o["FieldName"] = FieldName ?? "";
			o["SqlFieldName"] = SqlFieldName ?? "";
			o["ExtendedFieldName"] = ExtendedFieldName ?? "";
			o["IsExtended"] = IsExtended ? "1" : "0";
			// Enums are stored by number, so renumbering their members changes what saved filters
			// mean. Renaming members does not.
			o["FieldType"] = ((int)FieldType).ToString();
			o["FieldOperator"] = ((int)FieldOperator).ToString();
			o["NotOperator"] = NotOperator ? "1" : "0";
			o["LineLinkOperator"] = ((int)LineLinkOperator).ToString();
			o["OpenBracketsCount"] = OpenBracketsCount.ToString();
			o["ClosedBracketsCount"] = ClosedBracketsCount.ToString();
			o["Value"] = Value ?? "";
			o["DisplayValue"] = DisplayValue ?? "";
		}

		internal static FilterLine Load(DObj o)
		{
			FilterLine l = new FilterLine();
			l.Id = o.Id;
			l.IdFilter = StoreUtil.GetGuid(o, "IdFilter");
			l.Index = StoreUtil.GetInt(o, "Index", 0);
			l.FieldName = o["FieldName"] ?? "";
			l.SqlFieldName = o["SqlFieldName"] ?? "";
			l.ExtendedFieldName = o["ExtendedFieldName"] ?? "";
			// Only "1" counts as true, which matches what Save writes.
			l.IsExtended = o["IsExtended"] == "1";
			l.FieldType = (FieldType)StoreUtil.GetInt(o, "FieldType", 0);
			l.FieldOperator = (FieldOperator)StoreUtil.GetInt(o, "FieldOperator", 0);
			l.NotOperator = o["NotOperator"] == "1";
			// A missing link loads as the enum's value 0. That need not be And, the constructor's
			// default, because Load replaces it.
			l.LineLinkOperator = (LineLinkOperator)StoreUtil.GetInt(o, "LineLinkOperator", 0);
			// Missing or non-numeric counts load as 0.
			l.OpenBracketsCount = StoreUtil.GetInt(o, "OpenBracketsCount", 0);
			l.ClosedBracketsCount = StoreUtil.GetInt(o, "ClosedBracketsCount", 0);
			l.Value = o["Value"] ?? "";
			l.DisplayValue = o["DisplayValue"] ?? "";
			return l;
		}
	}
}
