using System.Collections.Generic;

namespace selmcrmi.FiltersSettings
{
	/// <summary>The lines of a filter, in evaluation order.</summary>
	public class FilterLineCollection
	{
		private List<FilterLine> lines = new List<FilterLine>();

		public List<FilterLine> Lines
		{
			// This is the live list, so changes made through it change the collection.
			get { return lines; }
		}

		public int Count
		{
			get { return lines.Count; }
		}

		public void Add(FilterLine line)
		{
			lines.Add(line);
		}

		public FilterLine GetAt(int index)
		{
			return lines[index];
		}
	}
}
