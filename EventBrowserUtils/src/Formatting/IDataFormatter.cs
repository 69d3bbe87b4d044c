using System;
using System.Data;
using System.Drawing;

namespace EventBrowserUtils.Formatting
{
    /// <summary>
    /// The interface for formatting of listview items.
    /// </summary>
    public interface IDataFormatter
    {
        /// <summary>
        /// Strip of any Html found in the raw data.
        /// </summary>
        /// <param name="row">Data row</param>
        /// <param name="columnId">Column identifier</param>
        /// <returns>Htmlless string</returns>
        string FormatData(DataRow row, string columnId);

        /// <summary>
        /// Strip of any Html found in the raw data.
        /// </summary>
        /// <param name="row"> Data row</param>
        /// <param name="column">Column item</param>
        /// <returns>Htmlless string</returns>
        string FormatData(DataRow row, ColumnHeaderItem column);

        /// <summary>
        /// Gets the image for the specified data row.
        /// </summary>
        /// <param name="row">Data row</param>
        /// <returns>Image index</returns>
        int GetImage(DataRow row);

        /// <summary>
        /// Gets the text color for the specified index in the list view.
        /// </summary>
        /// <param name="idx">Index</param>
        /// <returns>Color</returns>
        Color GetTextColor(int idx);

    }
}
