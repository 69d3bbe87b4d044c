using System.Collections.Generic;
using System.Data.Common;

namespace EventBrowserUtils.Settings
{
    /// <summary>
    /// The interface provides a collection of database values, indexed by a string field.
    /// </summary>
    public interface IDbValues
    {
        /// <summary>
        /// Gets all the object's string field names.
        /// </summary>
        List<string> Fields { get; }

        /// <summary>
        /// Gets all the db values for a specific string type field.
        /// </summary>
        /// <param name="field">Field from which to retrieve the values</param>
        /// <returns>Collection of field indexed by their database values</returns>
        Dictionary<string, string> GetDbValues(string field);
    }
}
