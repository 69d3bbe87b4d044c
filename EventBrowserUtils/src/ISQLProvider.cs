/*
 * Supplies the data query and the row-count query that DataLayer runs.
 */
namespace EventBrowserUtils
{
    public interface ISQLProvider
    {
        string CommandText { get; }
        string CountCommand { get; }
    }
}
