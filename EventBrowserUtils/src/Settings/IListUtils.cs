namespace EventBrowserUtils.Settings
{
    /// <summary>
    /// The interface provides limited manipulation of the listview columns.
    /// </summary>
    public interface IListUtils
    {
        /// <summary>
        /// Gets a value indicating whether the list view column can be modified.
        /// </summary>
        bool CanBeModified { get; }

    }
}
