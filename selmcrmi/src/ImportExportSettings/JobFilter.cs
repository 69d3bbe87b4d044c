using System;
using System.Collections.Generic;

namespace selmcrmi.ImportExportSettings
{
	public class JobFilter
	{
		/// <summary>
		/// The fields start non-null, so FromObj can fill them without checks.
		/// </summary>
		public selmcrmi.FiltersSettings.Filter Filter = new selmcrmi.FiltersSettings.Filter();
		public string Tag = "";
		public List<Guid> Logs = new List<Guid>();
	}
}
