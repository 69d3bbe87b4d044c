using System.Data;
using EventBrowserUtils;

namespace EventBrowserUtils.Formatting
{
    /// <summary>
    /// The interface for objects providing actions with a description field.
    /// </summary>
    public interface IDescriptionFormatter
    {
        /// <summary>
        /// Gets the description text.
        /// </summary>
        /// <param name="row">Data row from which to construct the description</param>
        /// <returns>Description text</returns>
        string FormatDescription(DataRow row);

        /// <summary>
        /// Gets the formatted xml date description.
        /// </summary>
        /// <param name="row">Data row from which to construct the description</param>
        /// <returns>Formatted xml description</returns>
        string FormatXmlDataDescription(DataRow row);
    }
}
